using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /// <summary>
    /// Runs one scene at a time: the menu first, a match when the menu's Next is raised, the menu
    /// again when the match's Exit is raised, and out of the program on the menu's Exit.
    /// </summary>
    public class GameMain : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public DefaultScene escena;

        public GameMain()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            Cambiar(NuevoMenu());
        }

        private MenuScene NuevoMenu()
        {
            MenuScene menu = new MenuScene(this);
            menu.Exit += Exit;
            menu.Next += () => Cambiar(NuevoJuego(menu.Parameters));
            return menu;
        }

        private GameScene NuevoJuego(System.Collections.Generic.Dictionary<string, object> parametros)
        {
            GameScene juego = new GameScene(this, parametros);
            juego.Exit += () => Cambiar(NuevoMenu());
            juego.Next += () => Cambiar(NuevoMenu());
            return juego;
        }

        private void Cambiar(DefaultScene nueva)
        {
            if (escena != null)
                escena.UnloadContent();
            escena = nueva;
            escena.Initialize();
            escena.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            escena.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Viewport = new Viewport(GraphicsDevice.PresentationParameters.Bounds);
            GraphicsDevice.Clear(Color.Black);
            escena.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
