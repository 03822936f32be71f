using System;

namespace Game.Entidades
{
    /// <summary>
    /// A player's falling cube and the column (X, Z) it falls over.
    /// </summary>
    public class Jugador
    {
        static Random aleatorio = new Random();

        public Cubo Cubo { get; private set; }
        public int X { get; private set; }
        public int Z { get; private set; }

        public Jugador()
        {
            NuevoCubo(0);
        }

        public void MoverHorizontal(int dx, int dz)
        {
            X += dx;
            Z += dz;
            Cubo.MoverPosicionHorizontal(dx, dz);
        }

        public void Posicionar(int x, int z)
        {
            MoverHorizontal(x - X, z - Z);
        }

        public void MoverVertical(float distancia)
        {
            Cubo.Caer(distancia);
        }

        /// <summary>
        /// A cube of a random colour at the top of the board over the player's column; the more
        /// cubes on the board, the likelier a detonator.
        /// </summary>
        public void NuevoCubo(int totalCubos)
        {
            bool detonador = aleatorio.NextDouble() < Parametros.DETONADOR_PROBABILIDAD + Parametros.DETONADOR_PROBABILIDAD_CUBO * totalCubos;
            Cubo = new Cubo(aleatorio.Next(Parametros.CUBO_COLORES.Length), detonador) { PosicionBase = Parametros.ALTURA_INICIAL };
            Cubo.MoverPosicionHorizontal(X, Z);
        }
    }
}
