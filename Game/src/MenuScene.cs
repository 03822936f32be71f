using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Game.Graficos;

namespace Game
{
    /// <summary>
    /// The menu. F1, F2 and F3 show and hide the help panels, Enter starts a two-player match, the
    /// keys 1, 2, 3... a match against the computer at that difficulty, and Escape leaves.
    /// </summary>
    public class MenuScene : DefaultScene
    {
        public enum PanelAyudaVisibleEnum { Ninguna, Controles, Juego, Marcadores }

        public Camara camara;
        public Viewport vista;
        public PanelAyudaVisibleEnum panelAyudaVisible = PanelAyudaVisibleEnum.Ninguna;
        KeyboardState anterior;

        public MenuScene(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
            vista = new Viewport(game.GraphicsDevice.PresentationParameters.Bounds);
            camara = new Camara(new Vector3(0, 0.5f, 6), Vector3.Zero, Vector3.Up, vista.AspectRatio);
            // Keys already held when the menu opens, such as the match's Escape, count only once
            // released and pressed again.
            anterior = Keyboard.GetState();
            Components.Add(new FondoMenuProcessor(this));
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState estado = Keyboard.GetState();

            if (Pulsada(estado, Keys.F1)) MostrarPanel(PanelAyudaVisibleEnum.Controles);
            if (Pulsada(estado, Keys.F2)) MostrarPanel(PanelAyudaVisibleEnum.Juego);
            if (Pulsada(estado, Keys.F3)) MostrarPanel(PanelAyudaVisibleEnum.Marcadores);
            if (Pulsada(estado, Keys.Enter))
                RaiseNext();
            for (int dificultad = 0; dificultad < Parametros.IA_VELOCIDAD_CAIDA.Length; dificultad++)
                if (Pulsada(estado, Keys.D1 + dificultad))
                {
                    Parameters["IA_Dificultad"] = dificultad;
                    RaiseNext();
                }
            if (Pulsada(estado, Keys.Escape))
                RaiseExit();

            anterior = estado;
            base.Update(gameTime);
        }

        private bool Pulsada(KeyboardState estado, Keys tecla)
        {
            return estado.IsKeyDown(tecla) && anterior.IsKeyUp(tecla);
        }

        private void MostrarPanel(PanelAyudaVisibleEnum panel)
        {
            panelAyudaVisible = (panelAyudaVisible == panel) ? PanelAyudaVisibleEnum.Ninguna : panel;
        }
    }
}
