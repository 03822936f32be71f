using Microsoft.Xna.Framework;

namespace Game.Entidades
{
    /// <summary>
    /// A cube one unit wide. PosicionBase is the height of its bottom face; MatrizPosicion holds
    /// its column (X, Z) and its index in that column (Y).
    /// </summary>
    public class Cubo
    {
        int tiempoDetonador;

        public int Color { get; private set; }
        public bool EsDetonador { get; private set; }
        public bool EsExplosion { get; private set; }
        public bool EstaArmado { get; private set; }
        /// <summary>
        /// The countdown stage, an index into Recursos.TEmisionDetonador_Contando.
        /// </summary>
        public int Lapso { get; private set; }
        public float Escala { get; set; }
        public float PosicionBase { get; set; }
        public float PosicionSuper { get { return PosicionBase + 1; } }
        public Vector3 MatrizPosicion { get; set; }

        /// <summary>
        /// Where the cube is drawn: over its column, its centre half a unit above its base.
        /// </summary>
        public Vector3 Posicion { get { return new Vector3(MatrizPosicion.X, PosicionBase + 0.5f, MatrizPosicion.Z); } }

        public Cubo(int color, bool detonador)
        {
            Color = color;
            EsDetonador = detonador;
            Escala = 1;
        }

        public void Caer(float distancia)
        {
            PosicionBase -= distancia;
        }

        /// <summary>
        /// Sets the cube on the top face of cuboBajo, or on the floor when it is null.
        /// </summary>
        public void Posar(Cubo cuboBajo)
        {
            PosicionBase = (cuboBajo == null) ? 0 : cuboBajo.PosicionSuper;
        }

        public void MoverPosicionHorizontal(int x, int z)
        {
            MatrizPosicion += new Vector3(x, 0, z);
        }

        public void Explota()
        {
            EsExplosion = true;
        }

        /// <summary>
        /// Counts a detonator's time down, a stage every DETONADOR_TIEMPO_LAPSO milliseconds, and
        /// arms it after the last stage.
        /// </summary>
        public void Temporizador(int milisegundos)
        {
            tiempoDetonador += milisegundos;
            Lapso = tiempoDetonador / Parametros.DETONADOR_TIEMPO_LAPSO;
            if (Lapso >= Parametros.DETONADOR_LAPSOS)
            {
                Lapso = Parametros.DETONADOR_LAPSOS - 1;
                EstaArmado = true;
            }
        }

        /// <summary>
        /// A cube received from the other board, dropping in from the top.
        /// </summary>
        public static Cubo GenerarCuboTransferencia(int color)
        {
            return new Cubo(color, false) { PosicionBase = Parametros.ALTURA_INICIAL };
        }
    }
}
