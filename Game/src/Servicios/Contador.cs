using Microsoft.Xna.Framework;

namespace Game.Servicios
{
    /// <summary>
    /// Moves Valor on by one every intervalo milliseconds, from 0 to valores - 1 and round again.
    /// </summary>
    public class Contador
    {
        int intervalo, valores, tiempo;

        public int Valor { get; private set; }

        public Contador(int intervalo, int valores)
        {
            this.intervalo = intervalo;
            this.valores = valores;
        }

        public void Update(GameTime gameTime)
        {
            tiempo += gameTime.ElapsedGameTime.Milliseconds;
            while (tiempo >= intervalo)
            {
                tiempo -= intervalo;
                Valor = (Valor + 1) % valores;
            }
        }
    }
}
