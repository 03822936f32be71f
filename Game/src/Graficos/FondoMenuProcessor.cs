/*
 * Loads the menu and help textures into the shared Recursos slots and wraps the shown ones in
 * Plano quads. Each update swings the menu scene's camera around the Z axis by half a degree. Draw
 * paints the background, the title shadow and then the title. When the scene's help panel state is
 * anything but Ninguna, it also draws a shadow plate and one of three help textures on a single
 * reused quad. LoadContent must run before Draw, because the planes are created there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Graficos
{
    class FondoMenuProcessor : AbstractProcessor
    {
        MenuScene main;
        float angulo;
        Plano fondo, titulo, sombra, controles, controles_sombra;
        /// <summary>
        /// Only stretches the background quad to twice its width, with no translation, so it stays
        /// centred at the origin.
        /// </summary>
        Matrix fondo_world = Matrix.CreateScale(new Vector3(2f, 1f, 1f));
        /// <summary>
        /// The title sits at z .5, in front of its shadow at z .1, and the shadow is a little
        /// larger and lower so its edge shows around the title.
        /// </summary>
        Matrix titulo_world = Matrix.CreateScale(new Vector3(.75f, .15f, 1f)) * Matrix.CreateTranslation(new  Vector3(0, 1.35f, .5f));
        Matrix sombra_world = Matrix.CreateScale(new Vector3(.8f, .2f, 1)) * Matrix.CreateTranslation(new  Vector3(0, 1.2f, .1f));
        Matrix controles_world = Matrix.CreateScale(new Vector3(.5f, .5f, 1f)) * Matrix.CreateTranslation(new Vector3(-2f, -.5f,.5f));
        Matrix controles_sombra_world = Matrix.CreateScale(new Vector3(.55f, .55f, 1f)) * Matrix.CreateTranslation(new  Vector3(-2f, -.75f, .1f));
        
        public FondoMenuProcessor(DefaultScene scene)
            : base(scene)
        {
            // The cast yields null for any scene that is not a MenuScene, and Update and Draw
            // would then fail on main, so the scene must be a MenuScene.
            main = scene as MenuScene;
        }

        public override void Initialize()
        {
            angulo = 0;
        }

        public override void LoadContent()
        {
            // Stored in the static Recursos so that Draw can pick a help texture by field without
            // keeping its own references.
            Recursos.TTitulo = Content.Load<Texture2D>("menu/titulo");
            Recursos.FondoMenu = Content.Load<Texture2D>("menu/fondo");
            Recursos.TTituloSombra = Content.Load<Texture2D>("menu/sombra");
            Recursos.TAyudaControles = Content.Load<Texture2D>("menu/controles");
            Recursos.TAyudaJuego = Content.Load<Texture2D>("menu/juego");
            Recursos.TAyudaMarcadores = Content.Load<Texture2D>("menu/marcadores");
            Recursos.TAyudaSombra = Content.Load<Texture2D>("menu/controlesSombra");
            fondo = new Plano(GraphicsDevice, Recursos.FondoMenu);
            titulo = new Plano(GraphicsDevice, Recursos.TTitulo);
            sombra = new Plano(GraphicsDevice, Recursos.TTituloSombra);
            // Built with the controls texture, but Draw passes the texture it wants on every call,
            // so this one quad shows all three help pages.
            controles = new Plano(GraphicsDevice, Recursos.TAyudaControles);
            controles_sombra = new Plano(GraphicsDevice, Recursos.TAyudaSombra);
        }

        public override void UnloadContent()
        {
            
        }

        public override void Update(GameTime gameTime)
        {
            
            angulo += 0.5f;
            // At 0.5 per update a full turn takes 720 updates, and the modulo keeps the angle in
            // [0, 360).
            angulo %= 360;
            // The start point (0, 0.5, 6) keeps its distance of 6 along Z, while its x and y trace
            // a circle of radius 0.5. At 90 degrees it becomes (-0.5, 0, 6), so the camera only
            // wobbles around the scene.
            main.camara.position = Vector3.Transform(new Vector3(0, 0.5f, 6.0f), Matrix.CreateRotationZ(MathHelper.ToRadians(angulo)));
            // Must follow the position change so the camera's matrices match it before Draw uses
            // them.
            main.camara.RefrescarTransformaciones();
        }

        public override void Draw(GameTime gameTime)
        {
            // Order matters for layering: background first, and the shadow before the title it
            // sits behind.
            fondo.Draw(main.camara, main.vista, fondo_world);
            sombra.Draw(main.camara, main.vista, sombra_world);
            titulo.Draw(main.camara, main.vista, titulo_world);

            if (main.panelAyudaVisible != MenuScene.PanelAyudaVisibleEnum.Ninguna)
            {
                // The shadow plate is drawn for every visible panel, before the page itself.
                controles_sombra.Draw(main.camara, main.vista, controles_sombra_world);

                switch (main.panelAyudaVisible)
                {
                    case MenuScene.PanelAyudaVisibleEnum.Controles:
                        controles.Draw(main.camara, main.vista, controles_world, Recursos.TAyudaControles);
                        break;
                    case MenuScene.PanelAyudaVisibleEnum.Juego:
                        controles.Draw(main.camara, main.vista, controles_world, Recursos.TAyudaJuego);
                        break;
                    case MenuScene.PanelAyudaVisibleEnum.Marcadores:
                        controles.Draw(main.camara, main.vista, controles_world, Recursos.TAyudaMarcadores);
                    break;
                }
            }
        }
    }
}
