/*
 * Sets up and runs a two-player match in one window. The constructor splits the back buffer into a
 * left and a right viewport, builds one camera, and registers components in a fixed order. The
 * order is both ControlProcessors, then player one's board and player components, then player
 * two's, then one EscenarioProcessor. Each is built with this scene, so they all share its public
 * arrays. Update checks for leaving, advances both transfers, and only then calls the base Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Game.Entidades;
using Game.Graficos;
using Game.Servicios;

namespace Game
{
    /// <summary>
    /// A split-screen match: a board, a player, a transfer and a control per player. The second
    /// player is the computer when Parameters holds "IA_Dificultad". Escape or a pad's Back leaves.
    /// </summary>
    public class GameScene : DefaultScene
    {
        public Camara camara;
        public Viewport[] vistas;
        /// <summary>
        /// Field initializers run before the constructor body, so both boards, players and
        /// transfers already exist when the components below are built with this scene.
        /// </summary>
        public Matriz[] matrices = { new Matriz(), new Matriz() };
        public Jugador[] jugadores = { new Jugador(), new Jugador() };
        public Transferencia[] transferencias = { new Transferencia(), new Transferencia() };
        public ControlProcessor[] control;

        public GameScene(Microsoft.Xna.Framework.Game game, Dictionary<string, object> parametros)
            : base(game)
        {
            Parameters = parametros;
            Rectangle ventana = game.GraphicsDevice.PresentationParameters.Bounds;
            // The right viewport is Width - Width / 2 wide, so an odd width loses no column: a
            // 1025-pixel window gives halves of 512 and 513.
            vistas = new Viewport[]
            {
                new Viewport(0, 0, ventana.Width / 2, ventana.Height),
                new Viewport(ventana.Width / 2, 0, ventana.Width - ventana.Width / 2, ventana.Height),
            };
            camara = new Camara(new Vector3(0, 10, 16), new Vector3(0, 5, 0), Vector3.Up, vistas[0].AspectRatio);
            control = new ControlProcessor[] { new ControlProcessor(this, PlayerIndex.One), new ControlProcessor(this, PlayerIndex.Two) };

            Components.AddRange(control);
            Components.Add(new MatrizProcessor(this, PlayerIndex.One));
            Components.Add(new JugadorProcessor(this, PlayerIndex.One));
            Components.Add(new MatrizProcessor(this, PlayerIndex.Two));
            // The value must be a boxed int or the cast throws; without the key, the second
            // JugadorProcessor is built with the same two-argument constructor as the first.
            if (Parameters.ContainsKey("IA_Dificultad"))
                Components.Add(new JugadorProcessor(this, PlayerIndex.Two, (int)Parameters["IA_Dificultad"]));
            else
                Components.Add(new JugadorProcessor(this, PlayerIndex.Two));
            Components.Add(new EscenarioProcessor(this));
        }

        public override void LoadContent()
        {
            Recursos.FondoJuego = Content.Load<Texture2D>("juego/fondo");
            Recursos.suelo = Content.Load<Texture2D>("juego/suelo");
            Recursos.TDifusaCubo = Content.Load<Texture2D>("juego/cubo_difusa");
            Recursos.TEmisionCubo = Content.Load<Texture2D>("juego/cubo_emision");
            // There is one countdown texture per detonator stage, named detonador_contando0
            // onward, so a stage number indexes the array.
            Recursos.TEmisionDetonador_Contando = new Texture2D[Parametros.DETONADOR_LAPSOS];
            for (int lapso = 0; lapso < Parametros.DETONADOR_LAPSOS; lapso++)
                Recursos.TEmisionDetonador_Contando[lapso] = Content.Load<Texture2D>("juego/detonador_contando" + lapso);
            Recursos.TEmisionDetonador_Armado = new Texture2D[] { Content.Load<Texture2D>("juego/detonador_armado0"), Content.Load<Texture2D>("juego/detonador_armado1") };
            Recursos.ObjetivoTexturas = new Texture2D[] { Content.Load<Texture2D>("juego/objetivo0"), Content.Load<Texture2D>("juego/objetivo1") };
            Recursos.ObjetivoModelo = Content.Load<Model>("juego/objetivo");
            Recursos.CuboModelo = Content.Load<Model>("juego/cubo");
            Effect efecto = Content.Load<Effect>("juego/efecto_cubo");
            // Every mesh part of the cube model gets its own CubeEffect made from the one loaded
            // effect.
            foreach (ModelMesh mesh in Recursos.CuboModelo.Meshes)
                foreach (ModelMeshPart part in mesh.MeshParts)
                    part.Effect = new CubeEffect(efecto);

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape)
                || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed
                || GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed)
                RaiseExit();

            // Both transfers advance by the frame's elapsed milliseconds on every update, even on
            // the frame that asks to leave, and before the base Update runs.
            foreach (Transferencia transferencia in transferencias)
                transferencia.Actualizar(gameTime.ElapsedGameTime.Milliseconds);

            base.Update(gameTime);
        }
    }
}
