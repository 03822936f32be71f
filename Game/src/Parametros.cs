using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Game
{
    /// <summary>
    /// Figures of the game's rules, shared by the processors and the entities.
    /// </summary>
    public static class Parametros
    {
        /// <summary>
        /// Quiet time, in milliseconds, before collected cubes are sent; it is divided by the
        /// transfer's multiplier.
        /// </summary>
        public const int MSG_MAXIMO_MULTIPLICADOS = 6000;

        /// <summary>
        /// Falling speeds in units per millisecond: the player's cube, the cubes settling on the
        /// board, and the computer's cube at each difficulty.
        /// </summary>
        public const float JUGADOR_VELOCIDAD_CAIDA = 0.001f;
        public const float CUBO_VELOCIDAD_CAIDA = 0.01f;
        public static readonly float[] IA_VELOCIDAD_CAIDA = { 0.002f, 0.004f, 0.008f };

        /// <summary>
        /// Height of the bottom face of a cube that appears at the top of the board.
        /// </summary>
        public const float ALTURA_INICIAL = 11;

        /// <summary>
        /// Moves columns 0 to 5 so that the 6x6 board is centred on the origin.
        /// </summary>
        public static readonly Vector3 TRANS_CENTRADO = new Vector3(-2.5f, 0, -2.5f);

        /// <summary>
        /// Chance of a new cube being a detonator: a base, plus this much for each cube on the
        /// board.
        /// </summary>
        public const double DETONADOR_PROBABILIDAD = 0.1, DETONADOR_PROBABILIDAD_CUBO = 0.005;

        /// <summary>
        /// A detonator counts down through DETONADOR_LAPSOS stages of DETONADOR_TIEMPO_LAPSO
        /// milliseconds each, then is armed.
        /// </summary>
        public const int DETONADOR_LAPSOS = 3, DETONADOR_TIEMPO_LAPSO = 1000;

        public static readonly Color[] CUBO_COLORES = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };

        /// <summary>
        /// Four shades per cube colour, cycled by a counter while a detonator is drawn.
        /// </summary>
        public static readonly Color[,] DETONADOR_COLORES =
        {
            { Color.Red, Color.OrangeRed, Color.DarkRed, Color.OrangeRed },
            { Color.Lime, Color.LightGreen, Color.DarkGreen, Color.LightGreen },
            { Color.Blue, Color.DeepSkyBlue, Color.DarkBlue, Color.DeepSkyBlue },
            { Color.Yellow, Color.LightYellow, Color.Goldenrod, Color.LightYellow },
        };

        /// <summary>
        /// Columns of CONTROLES.
        /// </summary>
        public const int ARRIBA = 0, ABAJO = 1, IZQUIERDA = 2, DERECHA = 3, DISPARO = 4, GIRO_IZQUIERDA = 5, GIRO_DERECHA = 6;

        /// <summary>
        /// A row of keys per player.
        /// </summary>
        public static readonly Keys[,] CONTROLES =
        {
            { Keys.W, Keys.S, Keys.A, Keys.D, Keys.Space, Keys.Q, Keys.E },
            { Keys.I, Keys.K, Keys.J, Keys.L, Keys.M, Keys.U, Keys.O },
        };
    }
}
