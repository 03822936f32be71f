/*
 * Base class for scene components. Each processor keeps the scene that owns it and exposes that
 * scene's graphics device and content manager. It declares the lifecycle hooks the scene calls,
 * and new processors start visible and enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Game
{
    public abstract class AbstractProcessor
    {
        private DefaultScene baseScene;
        public bool visible, enabled;

        public AbstractProcessor(DefaultScene baseScene)
        {
            this.baseScene = baseScene;
            visible = true;
            enabled = true;
        }

        public abstract void Initialize();
        public abstract void LoadContent();
        public abstract void UnloadContent();
        public abstract void Update(GameTime gameTime);
        public abstract void Draw(GameTime gameTime);

        public GraphicsDevice GraphicsDevice
        { get { return baseScene.GraphicsDevice; } }
        public ContentManager Content
        { get { return baseScene.Content; } }
    }
}
