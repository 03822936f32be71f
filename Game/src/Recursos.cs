/*
 * Static slots for the textures and models shared by the processors. Each field is null until some
 * LoadContent assigns it, as the menu processor does for the menu and help textures.
 */
namespace Game
{
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Helper para cargar y almacenar los recursos usados por el juego
    /// </summary>
    public static class Recursos
    {
        public static Texture2D FondoMenu;
        public static Texture2D TTitulo;
        public static Texture2D TTituloSombra;
        public static Texture2D TAyudaControles, TAyudaMarcadores, TAyudaJuego, TAyudaSombra;


        public static Texture2D FondoJuego;

        public static Texture2D TDifusaCubo, TEmisionCubo;
        /// <summary>
        /// Frame arrays: DrawCubo picks the countdown frame by a cube's Lapso and always uses index
        /// 1 of the armed set.
        /// </summary>
        public static Texture2D[] TEmisionDetonador_Contando, TEmisionDetonador_Armado;
        public static Texture2D[] ObjetivoTexturas;


        public static Texture2D suelo;

        public static Model CuboModelo, ObjetivoModelo;
    }
}
