/*
 * Holds an ordered list of processors and passes each lifecycle call to them in list order, and
 * exposes the game's graphics device and content manager. Update skips processors whose enabled
 * flag is false, and Draw skips those that are not visible. Initialize, LoadContent and
 * UnloadContent reach every processor regardless of those flags. Parameters is a free-form
 * string-keyed bag, and RaiseExit and RaiseNext fire the Exit and Next events.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using System.Collections.Generic;

namespace Game
{
    public class DefaultScene
    {
        public delegate void EventDelegate();
        public event EventDelegate Exit;
        public event EventDelegate Next;
        private Microsoft.Xna.Framework.Game game;

        public Dictionary<string, object> Parameters;
        protected List<AbstractProcessor> Components;

        
        public void RaiseExit()
        {
            Exit();
        }
        public void RaiseNext()
        {
            Next();
        }

        public GraphicsDevice GraphicsDevice
        { get { return game.GraphicsDevice; } }
        public ContentManager Content
        { get { return game.Content; } }

        
        public DefaultScene(Microsoft.Xna.Framework.Game game)
        {
            Parameters = new Dictionary<string, object>();
            // Subclasses fill this list, and its order is the order of every Update and Draw pass.
            Components = new List<AbstractProcessor>();
            this.game = game;
        }

        public virtual void Initialize()
        {
            foreach (AbstractProcessor item in Components)
                item.Initialize();
        }
        public virtual void LoadContent()
        {
            foreach (AbstractProcessor item in Components)
                item.LoadContent();
        }
        public virtual void UnloadContent()
        {
            foreach (AbstractProcessor item in Components)
                item.UnloadContent();
        }
        public virtual void Update(GameTime gameTime)
        {
            foreach (AbstractProcessor item in Components)
                if (item.enabled) item.Update(gameTime);
        }
        public virtual void Draw(GameTime gameTime)
        {
            foreach (AbstractProcessor item in Components)
                if (item.visible) item.Draw(gameTime);
        }
    }
}
