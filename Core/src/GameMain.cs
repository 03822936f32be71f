using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Core.Clases;

namespace Core
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameMain : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        BasicEffect shader;
        Camera camera;
        Grid grid;
        Core.Clases.ShaderCubeModel cube1;
        Core.Clases.Vista modelo;
        /// <summary>
        /// These are accumulated angles in whole degrees. Camera.Rotations reads gx as pitch and gy
        /// as yaw.
        /// </summary>
        int gy = 0, gx = 0;


        public GameMain()
        {
            graphics = new GraphicsDeviceManager(this);
            // The back buffer is requested at 1280x720. Initialize derives the camera's aspect
            // ratio from the window size.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The float cast keeps the division fractional: 1280/720 gives 1.78, where integer
            // division would give 1 and stretch the image.
            camera = new Camera(new Vector3(0, 2, 2), Vector3.Zero, Vector3.Up,Window.ClientBounds.Width/(float)Window.ClientBounds.Height);

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            // Culling is off, so triangles draw whichever way they are wound.
            GraphicsDevice.RasterizerState = new RasterizerState() { CullMode = Microsoft.Xna.Framework.Graphics.CullMode.None };

            // GENERACION DEL SHADER PARA USARLO EN ALGUNOS DIBUJOS
            // CARGANDO PARAMETROS GENERALES
            shader = new BasicEffect(GraphicsDevice);
            // Without this the per-vertex colours of the grid lines would be ignored.
            shader.VertexColorEnabled = true;
            cube1 = new ShaderCubeModel(
                Content.Load<Model>("cube"), 
                new CubeEffect(Content.Load<Effect>("shaderCube")), 
                Content.Load<Texture2D>("diffusa"),
                Content.Load<Texture2D>("emision"),
                null, 
                new Vector3(0,0,0));

            // CARGANDO MODELOS
            grid = new Grid(GraphicsDevice);
            modelo = new Vista();
            // Vista adds suffixes to this base name, so it loads "cazador_model",
            // "cazador_diffuse" and "cazador_light".
            modelo.LoadContent(Content, "cazador");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // CONTROL ESCAPE
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            // Each held key moves its angle by one degree per Update. At XNA's default fixed step
            // of 60 updates a second, that is 60 degrees a second.
            if (Keyboard.GetState().IsKeyDown(Keys.NumPad4)) gy--;
            if (Keyboard.GetState().IsKeyDown(Keys.NumPad6)) gy++;
            if (Keyboard.GetState().IsKeyDown(Keys.NumPad8)) gx--;
            if (Keyboard.GetState().IsKeyDown(Keys.NumPad2)) gx++;
            // The view is rebuilt from the absolute angles every frame.
            camera.Rotations(gx, gy);

            //EFFECTO EN EL SHADER
            shader.World = Matrix.Identity;
            // This is copied after Rotations, so the grid uses this frame's view.
            shader.View = camera.view;
            shader.Projection = camera.projection;
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // DEBUG
            GraphicsDevice.SetVertexBuffer(grid.vertexBuffer);
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            foreach (EffectPass pass in shader.CurrentTechnique.Passes)
            {
                pass.Apply();
                // The lines are drawn from the array, not the bound buffer. 168 vertices give 84
                // lines, because a LineList takes two vertices per line.
                GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineList, grid.vertex, 0, grid.vertex.Length/2);
            }

            // The model draws after the grid, with alpha blending still active.
            modelo.Draw(camera);

            base.Draw(gameTime);
            
        }
    }
}
