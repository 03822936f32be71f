/*
 * Runs one player's cube grid. The constructor picks that player's control, grid and viewport out
 * of the GameScene's per-player arrays by PlayerIndex. Update turns the grid with the control's
 * horizontal view input and walks every column from top to bottom to resolve explosions and
 * detonators. It then lets each cube fall onto the one below, shrinks removed cubes, and hands
 * them to the player's transfer once their scale goes negative. Draw sets the viewport, paints the
 * 2D background, draws live cubes in their colours and removed cubes in white, then the floor and
 * ceiling planes. Draw also advances the counter that animates detonator colours and regrows small
 * cubes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Game.Entidades;
using Game.Servicios;

namespace Game.Graficos
{
    public class MatrizProcessor : AbstractProcessor
    {
        SpriteBatch spriteBatch;
        Viewport vista;
        Plano planoSup, planoInf;

        Matrix world = Matrix.Identity;
        /// <summary>
        /// Applied before the Y rotation in Update, so the grid is shifted first and then turned
        /// about the world origin.
        /// </summary>
        Matrix centrado = Matrix.CreateTranslation(Parametros.TRANS_CENTRADO);

        GameScene Main;

        Contador contador;

        /// <summary>
        /// Cubes already taken out of their columns. They are still drawn here while they shrink,
        /// until UpdateCubosEliminados sends them on.
        /// </summary>
        List<Cubo> cubosEliminados = new List<Cubo>();
        Matriz matriz;
        ControlProcessor control;
        PlayerIndex player;

        public MatrizProcessor(DefaultScene game, PlayerIndex player) : base(game)
        {
            // A direct cast, so a scene that is not a GameScene throws here.
            Main = (GameScene)game;
            this.player = player;
            // The same player index selects the control, grid, viewport and, later, the transfer,
            // so all four must be laid out per player in the same order.
            control = Main.control[(int)player];
            matriz = Main.matrices[(int)player];
            vista = Main.vistas[(int)player];
            // Its Valor indexes the second dimension of Parametros.DETONADOR_COLORES in DrawCubo.
            contador = new Contador(50,4);
           
        }

        public override void Initialize()
        {
            
        }

        public override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Both planes use the floor texture; DrawPlanos lays one flat at the bottom and lifts
            // the other.
            planoInf = new Plano(GraphicsDevice,Recursos.suelo);
            planoSup = new Plano(GraphicsDevice,Recursos.suelo);
        }

        public override void UnloadContent()
        {
        }

        public override void Update(GameTime gameTime)
        {

            // Turns 0.09 degrees per millisecond scaled by the view input. With X = 1 and a 16 ms
            // frame that is 1.44 degrees. This reads TimeSpan.Milliseconds, the millisecond
            // component of the elapsed time.
            matriz.rotacion += MathHelper.ToRadians(0.09f * gameTime.ElapsedGameTime.Milliseconds * control.Vista.X);
            // C# % keeps the sign of the dividend, so a negative angle stays negative here and the
            // next lines add 2π to bring it into [0, 2π). For example, -0.1 becomes 2π - 0.1.
            matriz.rotacion = matriz.rotacion % MathHelper.TwoPi;
            if (matriz.rotacion < 0)
                matriz.rotacion += MathHelper.TwoPi;

            
            world = centrado * Matrix.CreateRotationY(matriz.rotacion);

            for (int x = 0; x < Matriz.MATRIZ_ANCHO; x++)
            {
                for (int z = 0; z < Matriz.MATRIZ_ANCHO; z++)
                {
                    List<Cubo> columna = matriz.coleccion[x, z];

                    // Walks from the top down, so RemoveAt(indx) only shifts entries that have
                    // already been visited.
                    for (int indx = columna.Count - 1; indx >= 0; indx--)
                    {
                         Cubo cubo = columna[indx];

                        if (cubo.EsExplosion)
                        {
                            // An exploding cube marks its matching touching neighbours, then is
                            // removed whatever Detonacion returns.
                            Detonacion(columna, indx, x, z);

                            cubosEliminados.Add(columna[indx]);
                            columna.RemoveAt(indx);
                        }
                        else if (cubo.EsDetonador)
                        {

                            // An armed detonator leaves the column only if it set off at least one
                            // neighbour.
                            if (cubo.EstaArmado)
                            {
                                if (Detonacion(columna, indx, x, z))
                                {
                                    cubosEliminados.Add(columna[indx]);
                                    columna.RemoveAt(indx);
                                }
                            }
                            else
                            {
                                // An unarmed detonator only checks the cube right below it, and it
                                // keeps counting down while nothing explodes.
                                if (DetonacionDetonadores(columna, indx, x, z))
                                {
                                    cubosEliminados.Add(columna[indx]);
                                    columna.RemoveAt(indx);
                                }
                                else
                                {
                                    cubo.Temporizador(gameTime.ElapsedGameTime.Milliseconds);
                                }
                            }

                        }


                        // The resting surface is the entry just below in the list, or the floor
                        // when indx is 0.
                        UpdateCubo(cubo, (indx > 0) ? columna[indx - 1] : null, gameTime);
                    }
                }
            }

            UpdateCubosEliminados();
        }

        /// <summary>
        /// Looks only downward. It sets the lower cube exploding if that cube is also a detonator
        /// of the same colour and its top equals this cube's base, meaning the two touch.
        /// </summary>
        private bool DetonacionDetonadores(List<Cubo> columna, int indx, int x, int z)
        {
            bool huboDetonacion = false;

            Cubo detonadorArriba = columna[indx];
            Cubo detonadorAbajo = (indx > 0) ? columna[indx - 1] : null;

            if (detonadorAbajo != null)
            {
                if(detonadorAbajo.Color == detonadorArriba.Color && detonadorAbajo.EsDetonador)
                    if(detonadorAbajo.PosicionSuper == detonadorArriba.PosicionBase)
                    {
                        detonadorAbajo.Explota();
                        huboDetonacion = true;
                    }
            }

            return huboDetonacion;
        }


        /// <summary>
        /// Checks the touching cubes directly above and below in the same column, then the four
        /// side columns whose indices stay within 0 to 5. It returns true if any cube was set
        /// exploding.
        /// </summary>
        private bool Detonacion(List<Cubo> columna, int indx, int x, int z)//x,z posición en la rejilla
           {

               bool huboDetonacion = false;

               Cubo detonador = columna[indx];

               Cubo cuboArriba = (indx < columna.Count - 1) ? columna[indx + 1] : null;

               if (cuboArriba != null)
               {
                   if (cuboArriba.Color == detonador.Color)
                       if (cuboArriba.PosicionBase == detonador.PosicionSuper)
                       {
                           cuboArriba.Explota();
                           huboDetonacion = true;
                       }
               }

               Cubo cuboAbajo = (indx > 0) ? columna[indx - 1] : null;

               if (cuboAbajo != null)
               {
                   if (cuboAbajo.Color == detonador.Color)
                       if (cuboAbajo.PosicionSuper == detonador.PosicionBase)
                       {
                           cuboAbajo.Explota();
                           huboDetonacion = true;
                       }
               }

               if (x > 0)
               {
                   if (ComprobacionDetonacionColumna(detonador, matriz.coleccion[x - 1, z]))
                       huboDetonacion = true;
               }

               if (z > 0)
               {
                   if (ComprobacionDetonacionColumna(detonador, matriz.coleccion[x, z - 1]))
                       huboDetonacion = true;
               }

               if (x < 5)
               {
                   if (ComprobacionDetonacionColumna(detonador, matriz.coleccion[x + 1, z]))
                       huboDetonacion = true;
               }

               if (z < 5)
               {
                   if (ComprobacionDetonacionColumna(detonador, matriz.coleccion[x, z + 1]))
                       huboDetonacion = true;
               }

               return huboDetonacion;
           }

        /// <summary>
        /// In a side column, every cube at the same base height and of the same colour as the
        /// detonator explodes, so only side-by-side cubes at one level match.
        /// </summary>
        private bool ComprobacionDetonacionColumna(Cubo detonador, List<Cubo> columna)
           {
               bool huboDetonacion = false;

               foreach (Cubo cubo in columna)
               {
                   if (cubo.PosicionBase == detonador.PosicionBase)
                       if (cubo.Color == detonador.Color)
                       {
                           cubo.Explota();
                           huboDetonacion = true;
                       }
               }


               return huboDetonacion;
           }

        /// <summary>
        /// A cube above its surface falls by speed times elapsed ms. A cube below it is set onto
        /// cuboBajo, which is null when the surface is the floor. A cube level with its surface is
        /// left alone.
        /// </summary>
        private void UpdateCubo(Cubo cubo, Cubo cuboBajo, GameTime gameTime)
        {
            float posicionSuperficie = (cuboBajo == null) ? 0 : cuboBajo.PosicionSuper;


            if (cubo.PosicionBase > posicionSuperficie)
                cubo.Caer(Parametros.CUBO_VELOCIDAD_CAIDA * gameTime.ElapsedGameTime.Milliseconds);
            else if (cubo.PosicionBase < posicionSuperficie)
                cubo.Posar(cuboBajo);
        }

        #region Cubos Eliminados
        /// <summary>
        /// Shrinks each removed cube by 0.02 per update, so one at scale 1 needs about 50 updates.
        /// Once its scale is negative it is sent to this player's transfer and dropped, and indx--
        /// keeps the next entry from being skipped.
        /// </summary>
        private void UpdateCubosEliminados()
        {
            for (int indx = 0; indx <= cubosEliminados.Count - 1; indx++)
            {
                Cubo cubo = cubosEliminados[indx];
                if (cubo.Escala >= 0)
                {
                    cubo.Escala -= 0.02f;
                }
                else
                {
                    Main.transferencias[(int)player].Enviar(cubosEliminados[indx]);
                    cubosEliminados.RemoveAt(indx);
                    indx--;
                }
            }
        }
        #endregion

        public override void Draw(GameTime gameTime)
        {
            // The counter advances once per Draw call, not per Update, so detonator colours cycle
            // with the frame rate.
            contador.Update(gameTime);

            // Restricts all of this player's drawing to their own screen region.
            GraphicsDevice.Viewport = vista;
            
            DrawFondo();

            List<Cubo> columna;


            List<Cubo>[,] matriz = this.matriz.coleccion;
            // GetUpperBound returns the last valid index, which is why the loops use <=.
            int lengthX = matriz.GetUpperBound(0);
            int lengthZ= matriz.GetUpperBound(1);

            for (int x = matriz.GetLowerBound(0); x <= lengthX; x++)
            {
                for (int z = matriz.GetLowerBound(1); z <= lengthZ; z++)
                {
                    columna = matriz[x, z];

                    foreach (Cubo cubo in columna)
                    {
                        DrawCubo(cubo);
                    }
                }
            }

            foreach (Cubo cubo in cubosEliminados)
            {
                DrawCuboEliminados(cubo);
            }


            DrawPlanos();
        }

        private void DrawFondo()
        {
            spriteBatch.Begin();
            spriteBatch.Draw(Recursos.FondoJuego, new Rectangle(0,0,vista.Width, vista.Height), Color.White);
            spriteBatch.End();

            // SpriteBatch leaves its own depth state behind, so depth testing is restored here for
            // the 3D cubes drawn next.
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        private void DrawPlanos()
        {
            // The planes are rotated to lie flat and turn with the grid, and the upper one is
            // lifted 12 units.
            planoInf.Draw(Main.camara,Main.vistas[(int)player],Matrix.CreateRotationX(-MathHelper.PiOver2) * Matrix.CreateRotationY(matriz.rotacion));
            planoSup.Draw(Main.camara, Main.vistas[(int)player],Matrix.CreateRotationX(-MathHelper.PiOver2) * Matrix.CreateRotationY(matriz.rotacion) * Matrix.CreateTranslation(0,12,0));
        }

        private void DrawCubo(Cubo cubo)
        {
            foreach (ModelMesh mesh in Recursos.CuboModelo.Meshes)
            {
                foreach (CubeEffect effect in mesh.Effects)
                {
                    effect.DiffuseTextureBase = Recursos.TDifusaCubo;

                    if (cubo.EsDetonador)
                    {
                        if (!cubo.EstaArmado)
                        {
                            // Lapso selects the countdown frame, while an armed detonator always
                            // shows index 1 of the armed set.
                            effect.DiffuseTextureOver = Recursos.TEmisionDetonador_Contando[cubo.Lapso];
                        }
                        else
                        {
                            effect.DiffuseTextureOver = Recursos.TEmisionDetonador_Armado[1];
                        }
                    }
                    else
                    {
                        effect.DiffuseTextureOver = Recursos.TEmisionCubo;
                    }
                     // Detonator colours change with the counter's current value, while ordinary
                     // cubes take a fixed colour from their Color index.
                     effect.Color = (cubo.EsDetonador) ? Parametros.DETONADOR_COLORES[cubo.Color,contador.Valor] : Parametros.CUBO_COLORES[cubo.Color];
                    effect.Projection = Main.camara.projection;
                    effect.View = Main.camara.view;
                    // Scales the cube about its own centre, moves it to its grid position, then
                    // applies the grid's shift and rotation.
                    effect.World = Matrix.CreateScale(cubo.Escala) * Matrix.CreateTranslation(cubo.Posicion) * world;
                }
                mesh.Draw();
            }
            
            // Cubes below full size grow by 0.05 per draw until they reach 1.
            if (cubo.Escala < 1)
            {
                cubo.Escala += 0.05f;
            }
        }

        /// <summary>
        /// Matches DrawCubo but draws in white and never grows the cube, so the shrinking done in
        /// UpdateCubosEliminados is not undone.
        /// </summary>
        private void DrawCuboEliminados(Cubo cubo)
        {
            foreach (ModelMesh mesh in Recursos.CuboModelo.Meshes)
            {
                foreach (CubeEffect effect in mesh.Effects)
                {
                    effect.DiffuseTextureBase = Recursos.TDifusaCubo;

                    if (cubo.EsDetonador)
                    {
                        if (!cubo.EstaArmado)
                        {
                            effect.DiffuseTextureOver = Recursos.TEmisionDetonador_Contando[cubo.Lapso];
                        }
                        else
                        {
                            effect.DiffuseTextureOver = Recursos.TEmisionDetonador_Armado[1];
                        }
                    }
                    else
                    {
                        effect.DiffuseTextureOver = Recursos.TEmisionCubo;
                    }

                    effect.Color = Color.White;
                    effect.Projection = Main.camara.projection;
                    effect.View = Main.camara.view;
                    effect.World = Matrix.CreateScale(cubo.Escala) * Matrix.CreateTranslation(cubo.Posicion) * world;
                }
                mesh.Draw();
            }
        }
    }
}
