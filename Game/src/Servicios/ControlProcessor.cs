/*
 * Turns one player's gamepad, or the keyboard when no pad is connected, into one-shot actions and
 * a continuous view vector. Update records which inputs are held. Each action property then
 * reports true once per press, so reading a property consumes that press until the input is
 * released.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Game.Servicios
{
    public class ControlProcessor : AbstractProcessor
    {
        private struct Control
        {
            /// <summary>
            /// valor tracks whether the input is held, and leido tracks whether this hold has
            /// already been reported.
            /// </summary>
            public bool valor, leido;

            public void Activar()
            {
                valor = true;
            }
            public void Desactivar()
            {
                valor = leido = false;
            }
            /// <summary>
            /// Returns true on the first call after a press and false after that, until Desactivar
            /// clears both flags on release. Because it changes leido, it must run on the stored
            /// field itself, which works here because the fields are not readonly.
            /// </summary>
            public bool EstaActivo()
            {
                if (valor)
                {
                    if (!leido)
                    {
                        leido = true;
                        return valor;
                    }
                    else return false;
                }
                else return false;
            }
        }

        private PlayerIndex player;
        private Control
            fondo,
            frente,
            izquierda,
            derecha,
            posar;

        /// <summary>
        /// Fondo maps to the DPad's up direction or the ARRIBA key, and Frente maps to down or
        /// ABAJO.
        /// </summary>
        public bool Fondo
        {
            get { return fondo.EstaActivo(); }
        }
        public bool Frente
        {
            get { return frente.EstaActivo(); }
        }
        public bool Izquierda
        {
            get { return izquierda.EstaActivo(); }
        }
        public bool Derecha
        {
            get { return derecha.EstaActivo(); }
        }
        public bool Posar
        {
            get { return posar.EstaActivo(); }
        }

        /// <summary>
        /// Analog view input. On a gamepad X is the left stick plus the left trigger minus the
        /// right trigger; on the keyboard each axis is -1, 0 or 1.
        /// </summary>
        public Vector2 Vista;

        public ControlProcessor(DefaultScene game, PlayerIndex _player)
            : base(game)
        {
            player = _player;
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

        public override void Update(GameTime gameTime)
        {
            // The pad is checked first, so a connected pad replaces the keyboard entirely for this
            // player.
            if(GamePad.GetState(player).IsConnected)
            {
                GamePadState state = GamePad.GetState(player);

                Vista = state.ThumbSticks.Left;
                Vista += Vector2.UnitX * (state.Triggers.Left - state.Triggers.Right);

                if (state.DPad.Up == ButtonState.Pressed) fondo.Activar(); else fondo.Desactivar();
                if (state.DPad.Down == ButtonState.Pressed) frente.Activar(); else frente.Desactivar();
                if (state.DPad.Left == ButtonState.Pressed) izquierda.Activar(); else izquierda.Desactivar();
                if (state.DPad.Right == ButtonState.Pressed) derecha.Activar(); else derecha.Desactivar();
                if (state.Buttons.A == ButtonState.Pressed) posar.Activar(); else posar.Desactivar();
            }
            else
            {
                var state = Keyboard.GetState();
                
                // Keys come from this player's row of CONTROLES, indexed by the action constants.
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.ARRIBA])) fondo.Activar(); else fondo.Desactivar();
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.ABAJO])) frente.Activar(); else frente.Desactivar();
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.IZQUIERDA])) izquierda.Activar(); else izquierda.Desactivar();
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.DERECHA])) derecha.Activar(); else derecha.Desactivar();
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.DISPARO])) posar.Activar(); else posar.Desactivar();
                
                Vista = Vector2.Zero;

                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.GIRO_IZQUIERDA])) Vista.X = 1;
                // Right rotation wins when both rotation keys are held.
                if (state.IsKeyDown(Parametros.CONTROLES[(int)player, Parametros.GIRO_DERECHA])) Vista.X = -1;
                // The Up and Down arrow keys are read the same way for every player.
                if (state.IsKeyDown(Keys.Up)) Vista.Y = 1;
                if (state.IsKeyDown(Keys.Down)) Vista.Y = -1;
            }
        }

        public override void Draw(GameTime gameTime)
        {
        }
    }
}
