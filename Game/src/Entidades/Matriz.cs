using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Game.Entidades
{
    /// <summary>
    /// One player's board: a 6x6 grid of cube columns, index 0 of each column at the bottom.
    /// </summary>
    public class Matriz
    {
        public const int MATRIZ_ANCHO = 6;

        public List<Cubo>[,] coleccion = new List<Cubo>[MATRIZ_ANCHO, MATRIZ_ANCHO];
        public float rotacion;

        public Matriz()
        {
            for (int x = 0; x < MATRIZ_ANCHO; x++)
                for (int z = 0; z < MATRIZ_ANCHO; z++)
                    coleccion[x, z] = new List<Cubo>();
        }

        public int ObtenerAltura(int x, int z)
        {
            return coleccion[x, z].Count;
        }

        /// <summary>
        /// The height at which a cube comes to rest in the column, on top of the cubes in it.
        /// </summary>
        public float ObtenerPosado(int x, int z)
        {
            return ObtenerAltura(x, z);
        }

        /// <summary>
        /// Whether the cube has come down to the top of its column.
        /// </summary>
        public bool ComprobarPosar(Cubo cubo)
        {
            return cubo.PosicionBase <= ObtenerPosado((int)cubo.MatrizPosicion.X, (int)cubo.MatrizPosicion.Z);
        }

        /// <summary>
        /// Adds the cube to the top of its column; it falls from where it is to its resting place.
        /// </summary>
        public void Posar(Cubo cubo)
        {
            List<Cubo> columna = coleccion[(int)cubo.MatrizPosicion.X, (int)cubo.MatrizPosicion.Z];
            cubo.MatrizPosicion = new Vector3(cubo.MatrizPosicion.X, columna.Count, cubo.MatrizPosicion.Z);
            columna.Add(cubo);
        }

        public int ObtenerTotalCubos()
        {
            int total = 0;
            foreach (List<Cubo> columna in coleccion)
                total += columna.Count;
            return total;
        }

        /// <summary>
        /// The first column, in x-then-z order, holding the fewest cubes.
        /// </summary>
        public void ObtenerColumnaMenor(out int x, out int z)
        {
            x = z = 0;
            for (int cx = 0; cx < MATRIZ_ANCHO; cx++)
                for (int cz = 0; cz < MATRIZ_ANCHO; cz++)
                    if (ObtenerAltura(cx, cz) < ObtenerAltura(x, z))
                    {
                        x = cx;
                        z = cz;
                    }
        }

        public int ObtenerColorColumna(int x, int z, int color)
        {
            return coleccion[x, z].FindAll(cubo => cubo.Color == color).Count;
        }

        /// <summary>
        /// The cube at index y of column (x, z), or null outside the board or the column. The cube
        /// is given MatrizPosicion (x, y, z).
        /// </summary>
        public Cubo ObtenerCubo(int x, int z, int y)
        {
            if (x < 0 || x >= MATRIZ_ANCHO || z < 0 || z >= MATRIZ_ANCHO || y < 0 || y >= coleccion[x, z].Count)
                return null;
            Cubo cubo = coleccion[x, z][y];
            cubo.MatrizPosicion = new Vector3(x, y, z);
            return cubo;
        }
    }
}
