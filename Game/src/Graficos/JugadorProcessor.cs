/*
 * Runs one player's board each frame. It reads that player's controls, moves and drops the falling
 * cube, and places the cube when it lands. For a computer player it also picks where the next cube
 * starts. After each placement it pulls any cubes the opponent has released onto this board.
 * Update stores the world matrix and target position that Draw uses, and controls, board, player,
 * viewport and transfers all come from the GameScene by player index.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Game.Servicios;
using Game.Graficos;
using Game.Entidades;

namespace Game.Graficos
{
    public class JugadorProcessor : AbstractProcessor
    {
        private Viewport vista;
        private Vector3 posicion_objetivo;
        private GameScene Main;
        private Contador contador;
        private Matriz matriz;
        private Jugador jugador;
        private bool IA_Activada;
        private int IA_Dificultad;
        float velocidadReferenciaCaida;
        private ControlProcessor control;
        private PlayerIndex player;

        /// <summary>
        /// Computer-controlled variant: IA_Dificultad indexes IA_VELOCIDAD_CAIDA for the fall speed
        /// and turns on automatic positioning.
        /// </summary>
        public JugadorProcessor(DefaultScene game, PlayerIndex player, int IA_Dificultad)
            : this(game, player)
        {
            IA_Activada = true;
            this.IA_Dificultad = IA_Dificultad;
            velocidadReferenciaCaida = Parametros.IA_VELOCIDAD_CAIDA[IA_Dificultad];
        }

        public JugadorProcessor(DefaultScene game, PlayerIndex player)
            : base(game)
        {
            Main = (GameScene)game;
            this.player = player;
            control = Main.control[(int)player];
            matriz = Main.matrices[(int)player];
            jugador = Main.jugadores[(int)player];
            vista = Main.vistas[(int)player];
            contador = new Contador(50, 4);
            IA_Activada = false;
            velocidadReferenciaCaida = Parametros.JUGADOR_VELOCIDAD_CAIDA;
        }
        public override void Initialize()
        {
        }
        public override void LoadContent()
        {
        }
        public override void UnloadContent()
        {
        }

        /// <summary>
        /// Written by Update and read by Draw, and it stays at identity until the first Update.
        /// </summary>
        Matrix world_matriz = Matrix.Identity;
        Matrix  centrado_matriz = Matrix.CreateTranslation(Parametros.TRANS_CENTRADO);
        /// <summary>
        /// Work lists for the flood fill in ValorarMovimiento, cleared at the start of each call.
        /// </summary>
        List<Cubo> cubosExaminar = new List<Cubo>();
        List<Cubo> cubosExaminados = new List<Cubo>();
        
        public override void Update(GameTime gameTime)
        {
            #region Controles jugador Humano
            // Each control property reports a press only once, so holding a direction moves one
            // cell per press.
            int X = 0, Z = 0, dX = 0, dZ = 0;

            if (control.Fondo) dZ = -1;
            if (control.Frente) dZ = 1;
            if (control.Izquierda) dX = -1;
            if (control.Derecha) dX = 1;

            // Maps screen-relative input onto board axes according to the quadrant of the board
            // rotation. At 90 degrees the second branch applies, so pressing Frente (dZ = 1) gives
            // X = -1 and Z = 0.
            if (matriz.rotacion > MathHelper.ToRadians(315) || matriz.rotacion <= MathHelper.ToRadians(45))
            {
                X = dX; Z = dZ;
            }
            else if (matriz.rotacion > MathHelper.ToRadians(45) && matriz.rotacion <= MathHelper.ToRadians(135))
            {
                X = -dZ; Z = dX;
            }
            else if (matriz.rotacion > MathHelper.ToRadians(135) && matriz.rotacion <= MathHelper.ToRadians(225))
            {
                X = -dX; Z = -dZ;
            }
            else if (matriz.rotacion > MathHelper.ToRadians(225) && matriz.rotacion <= MathHelper.ToRadians(315))
            {
                X = dZ; Z = -dX;
            }
            if(X != 0 || Z != 0)
            {
                // A move happens only inside the MATRIZ_ANCHO square and only while the cube's
                // base is still above the landing height of the target column. This keeps the cube
                // from sliding into a taller stack.
                if (jugador.X + X >= 0 && jugador.X + X < Matriz.MATRIZ_ANCHO && jugador.Z + Z >= 0 && jugador.Z + Z < Matriz.MATRIZ_ANCHO) 
                {
                    float alturaPosado = matriz.ObtenerPosado(jugador.X + X, jugador.Z + Z);
                    if(jugador.Cubo.PosicionBase > alturaPosado)
                        jugador.MoverHorizontal(X, Z);
                }
            }


            // Places the cube when the board reports it has landed or when Posar is pressed for an
            // immediate drop. Otherwise the cube keeps falling.
            if(matriz.ComprobarPosar(jugador.Cubo) || control.Posar)
            {
                matriz.Posar(jugador.Cubo);
                jugador.NuevoCubo(matriz.ObtenerTotalCubos());

                // A computer player moves the fresh cube at once to the best-scoring cell.
                if (IA_Activada)
                {
                    int jX, jZ;
                    CalcularMovimiento(jugador.Cubo.Color, jugador.Cubo.EsDetonador, out jX, out jZ);

                    jugador.Posicionar(jX, jZ);
                }

                UpdateTransferencia();

            }
            else
            {
                // The fall distance is the reference speed times this frame's elapsed
                // milliseconds.
                jugador.MoverVertical(velocidadReferenciaCaida * gameTime.ElapsedGameTime.Milliseconds);
            }


            // Centres the board and then turns it by the board rotation. The target marker sits
            // above the cube's column at height 7.5 in that space.
            world_matriz = centrado_matriz * Matrix.CreateRotationY(matriz.rotacion);
            posicion_objetivo = Vector3.Transform(Vector3.Zero, Matrix.CreateTranslation(new Vector3(jugador.X, 7.5f, jugador.Z)) * world_matriz);
            #endregion
        }

        /// <summary>
        /// Takes every colour the opponent has released and drops each one as a new cube on the
        /// lowest column. The lowest column is queried again after each placement.
        /// </summary>
        public void UpdateTransferencia()
        {
            int X, Z;
            Transferencia miTransferencia = Main.transferencias[(int)player];
            // Player One reads the second transfer, and any other player reads the first.
            Transferencia otraTransferencia = player == 0 ? Main.transferencias[1] : Main.transferencias[0];

            #region Cola de mensajes
            if (otraTransferencia.TotalCubosSalida > 0)
            {
                int[] cubos = otraTransferencia.Recibir();
                foreach (int item in cubos)
                {
                    matriz.ObtenerColumnaMenor(out X, out Z);
                    Cubo cubo = Cubo.GenerarCuboTransferencia(item);
                    cubo.MoverPosicionHorizontal(X, Z);
                    matriz.Posar(cubo);
                }
            }

            #endregion
        }

        /// <summary>
        /// Scores every cell and returns the highest. The score is the size of the same-colour
        /// group the cube would join, plus ObtenerColorColumna for a detonator, times 12 minus the
        /// column height. A group of 3 on a column of height 4 scores 3 × 8 = 24. Ties keep the
        /// first cell in x-then-z order, and a random cell is chosen when nothing scores above
        /// zero.
        /// </summary>
        private void CalcularMovimiento(int color, bool detonador, out int X, out int Z)
        {
            Z = X = 0;
            int
                tX = 0,
                tZ = 0,
                v = 0,
                mV = 0;

            
            for (int x = 0; x < Matriz.MATRIZ_ANCHO; x++)
            {
                for (int z = 0; z < Matriz.MATRIZ_ANCHO; z++)
                {
                    v = ValorarMovimiento(x, z, color);
                    v += detonador ? matriz.ObtenerColorColumna(x, z, color) : 0;
                    v *= 12 - matriz.ObtenerAltura(x, z);

                    if (v > mV)
                    {
                        tX = x;
                        tZ = z;
                        mV = v;
                    }
                }
            }
            if (mV == 0)
            {
                System.Random aleatorio = new System.Random();
                tX = aleatorio.Next(0, Matriz.MATRIZ_ANCHO);
                tZ = aleatorio.Next(0, Matriz.MATRIZ_ANCHO);
            }
            X = tX;
            Z = tZ;
        }
        /// <summary>
        /// Breadth-first flood fill from a virtual cube placed on top of column X,Z, collecting
        /// connected cubes of the same colour through the six face neighbours. It returns the group
        /// size without the virtual cube, so an isolated spot scores 0.
        /// </summary>
        private int ValorarMovimiento(int X, int Z, int color)
        {
            cubosExaminar.Clear();
            cubosExaminados.Clear();
            cubosExaminar.Add(new Cubo(color, false) { MatrizPosicion = new Vector3(X, matriz.ObtenerAltura(X, Z), Z) });

            Cubo c;
            int 
                Cx,
                Cy,
                Cz;
            while (cubosExaminar.Count > 0)
            {
                Cx = (int)cubosExaminar[0].MatrizPosicion.X;
                Cz = (int)cubosExaminar[0].MatrizPosicion.Z;
                Cy = (int)cubosExaminar[0].MatrizPosicion.Y;

                // ObtenerCubo takes x, z and then y, and the six calls cover above, below and the
                // four sides.
                c = matriz.ObtenerCubo(Cx, Cz, Cy + 1);
                // Skipping cubes already queued or examined counts each cube once and lets the
                // loop end.
                if (c != null &&  c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);
                c = matriz.ObtenerCubo(Cx, Cz, Cy - 1);
                if (c != null && c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);
                c = matriz.ObtenerCubo(Cx - 1, Cz, Cy);
                if (c != null && c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);
                c = matriz.ObtenerCubo(Cx + 1, Cz, Cy);
                if (c != null && c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);
                c = matriz.ObtenerCubo(Cx, Cz - 1, Cy);
                if (c != null && c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);
                c = matriz.ObtenerCubo(Cx, Cz + 1, Cy);
                if (c != null && c.Color == color && !cubosExaminados.Contains(c) && !cubosExaminar.Contains(c)) cubosExaminar.Add(c);

                cubosExaminados.Add(cubosExaminar[0]); cubosExaminar.RemoveAt(0);
            }

            return cubosExaminados.Count - 1;
        }

        public override void Draw(GameTime gameTime)
        {
            // Advances the counter whose value selects the detonator colour, then targets this
            // player's viewport before drawing.
            contador.Update(gameTime);

            GraphicsDevice.Viewport = vista;

            #region Aspecto del Nivel de la Matriz
            DrawCubo(gameTime);
            DrawObjetivo();

            #endregion
        }

        private void DrawCubo(GameTime gameTime)
        {
            foreach (ModelMesh mesh in Recursos.CuboModelo.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    CubeEffect cube = effect as CubeEffect;
                    cube.DiffuseTextureBase = Recursos.TDifusaCubo;
                    cube.DiffuseTextureOver = jugador.Cubo.EsDetonador ? Recursos.TEmisionDetonador_Armado[1] : Recursos.TEmisionCubo;
                    // Detonators take their colour from the counter's current value, while
                    // ordinary cubes use their colour index alone.
                    cube.Color = jugador.Cubo.EsDetonador ?
                        Parametros.DETONADOR_COLORES[jugador.Cubo.Color, contador.Valor] :
                        Parametros.CUBO_COLORES[jugador.Cubo.Color];
                    cube.Projection = Main.camara.projection;
                    cube.View = Main.camara.view;
                    // Places the cube at its board position, then applies the centring and
                    // rotation from the last Update.
                    cube.World = Matrix.CreateTranslation(jugador.Cubo.Posicion) * world_matriz;
                }
                mesh.Draw();
            }
        }
        private void DrawObjetivo()
        {
            foreach (ModelMesh mesh in Recursos.ObjetivoModelo.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.Texture = Recursos.ObjetivoTexturas[(int)player];
                    effect.Projection = Main.camara.projection;
                    effect.View = Main.camara.view;
                    // posicion_objetivo already includes the board transform, so only a
                    // translation is needed here.
                    effect.World = Matrix.CreateTranslation(posicion_objetivo);
                }
                mesh.Draw();
            }
        }
    }
}
