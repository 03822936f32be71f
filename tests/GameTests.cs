/*
 * Drives the game from the menu into matches and checks scene fields and the rendered back buffer.
 * Time passes only through Paso, which calls the current scene's Update directly, so nothing is
 * drawn between steps; Pantalla is where a full frame runs. Partida starts a match from the menu,
 * and board states are built with RulesTests.Apilar rather than by play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game;
using Game.Entidades;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test runs the game's own GameMain under Xvfb and drives its current scene with 100 ms
    /// steps; keys are pressed in MonoGame's own list of held keys.
    /// </summary>
    public class GameTests : IDisposable
    {
        GameMain game = new GameMain();
        List<Keys> teclas;

        public GameTests()
        {
            // Reflection reaches MonoGame's private static _keys field. That list is shared by all
            // tests and keeps its keys between them, so it is cleared first; if the field is not
            // there, GetField gives null and the constructor throws.
            teclas = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            teclas.Clear();
            // One frame makes the menu the current scene, which the first test checks without any
            // step.
            game.RunOneFrame();
        }

        public void Dispose()
        {
            game.Dispose();
        }

        void Paso(int veces = 1)
        {
            // Total time stays zero and only the 100 ms elapsed time moves; game.escena is read
            // again each step, so a scene change takes effect on the next step.
            for (int i = 0; i < veces; i++)
                game.escena.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100)));
        }

        void Pulsar(Keys tecla, int veces = 1)
        {
            // The key is held for veces steps and then released for one more, so Pulsar(Keys.Q,
            // 10) takes 11 steps, 1.1 s of game time.
            teclas.Add(tecla);
            Paso(veces);
            teclas.Remove(tecla);
            Paso();
        }

        Color[] Pantalla()
        {
            // RunOneFrame also runs an update, which is why the menu camera has moved by the time
            // the first test compares it.
            game.RunOneFrame();
            var pixels = new Color[game.GraphicsDevice.PresentationParameters.Bounds.Width * game.GraphicsDevice.PresentationParameters.Bounds.Height];
            game.GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        GameScene Partida(Keys tecla)
        {
            Pulsar(tecla);
            return Assert.IsType<GameScene>(game.escena);
        }

        [Fact]
        public void MenuShowsItsPlanesAndTogglesTheHelpPanel()
        {
            MenuScene menu = Assert.IsType<MenuScene>(game.escena);
            Vector3 camara = menu.camara.position;
            Color[] pixels = Pantalla();
            Assert.Contains(new Color(20, 30, 80), pixels);
            Assert.Contains(new Color(250, 220, 40), pixels);
            Assert.DoesNotContain(new Color(60, 160, 90), pixels);
            Assert.NotEqual(camara, menu.camara.position);

            Pulsar(Keys.F1);
            Assert.Equal(MenuScene.PanelAyudaVisibleEnum.Controles, menu.panelAyudaVisible);
            Assert.Contains(new Color(60, 160, 90), Pantalla());
            // F3 moves the panel from Controles to Marcadores and then closes it.
            Pulsar(Keys.F3);
            Assert.Equal(MenuScene.PanelAyudaVisibleEnum.Marcadores, menu.panelAyudaVisible);
            Pulsar(Keys.F3);
            Assert.Equal(MenuScene.PanelAyudaVisibleEnum.Ninguna, menu.panelAyudaVisible);
        }

        [Fact]
        public void MenuStartsTheChosenMatchAndEscapeReturnsToTheMenu()
        {
            GameScene juego = Partida(Keys.Enter);
            Assert.False(juego.Parameters.ContainsKey("IA_Dificultad"));
            Color[] pixels = Pantalla();
            // Both boards' backgrounds and targets, each in its own half.
            int ancho = game.GraphicsDevice.PresentationParameters.Bounds.Width;
            // i % ancho is the pixel's column, and dividing by ancho / 2 gives 0 on the left half
            // and 1 on the right: with 800 pixels, column 399 gives 0 and column 400 gives 1.
            Func<Color, int, bool> enMitad = (color, mitad) => pixels.Where((p, i) => p == color && (i % ancho) / (ancho / 2) == mitad).Any();
            Assert.True(enMitad(new Color(30, 30, 45), 0) && enMitad(new Color(30, 30, 45), 1));
            Assert.True(enMitad(new Color(255, 80, 200), 0) && enMitad(new Color(80, 220, 255), 1));
            // Each board's floor, alike in both halves.
            Color suelo = pixels[400 * ancho + 200];
            Assert.NotEqual(new Color(30, 30, 45), suelo);
            Assert.Equal(suelo, pixels[400 * ancho + 200 + ancho / 2]);

            Pulsar(Keys.Escape);
            // The menu fills the window again, not the half the match drew last.
            Assert.Equal(game.GraphicsDevice.PresentationParameters.Bounds, Assert.IsType<MenuScene>(game.escena).vista.Bounds);
            juego = Partida(Keys.D2);
            Assert.Equal(1, juego.Parameters["IA_Dificultad"]);
        }

        [Fact]
        public void APlayersCubeMovesRelativeToTheTurnedBoardAndLandsInItsColumn()
        {
            GameScene juego = Partida(Keys.Enter);
            Jugador jugador = juego.jugadores[0];
            Pulsar(Keys.D);
            Assert.Equal((1, 0), (jugador.X, jugador.Z));

            // A quarter turn: the right key now moves along Z, the up key along X.
            Pulsar(Keys.Q, 10);
            // Q held for ten steps turns board 0 by PiOver2, checked to two decimals.
            Assert.Equal(MathHelper.PiOver2, juego.matrices[0].rotacion, 2);
            Pulsar(Keys.D);
            Assert.Equal((1, 1), (jugador.X, jugador.Z));
            // The fifth step would leave the board.
            for (int i = 0; i < 5; i++)
                Pulsar(Keys.W);
            Assert.Equal((5, 1), (jugador.X, jugador.Z));

            Cubo cubo = jugador.Cubo;
            Pulsar(Keys.Space);
            Assert.NotSame(cubo, jugador.Cubo);
            // After Space the player holds a new cube, and twenty steps (2 s) bring the dropped
            // one to rest on the floor of column (5, 1).
            Paso(20);
            Assert.Equal(new[] { cubo }, juego.matrices[0].coleccion[5, 1]);
            Assert.Equal(0, cubo.PosicionBase);
        }

        [Fact]
        public void AnArmedDetonatorSetsOffTouchingCubesOfItsColourInAChain()
        {
            GameScene juego = Partida(Keys.Enter);
            Matriz matriz = juego.matrices[0];
            RulesTests.Apilar(matriz, 0, 0, 0);
            RulesTests.Apilar(matriz, 1, 0, 0);
            RulesTests.Apilar(matriz, 1, 1, 0);
            Cubo otroColor = RulesTests.Apilar(matriz, 2, 0, 1);
            Cubo lejos = RulesTests.Apilar(matriz, 3, 0, 0);
            // Counting down all DETONADOR_LAPSOS stages at once arms the detonator on the colour-0
            // group at (0, 0), (1, 0) and (1, 1). The cube at (2, 0) is colour 1, and the one at
            // (3, 0) touches no colour-0 cube.
            RulesTests.Apilar(matriz, 0, 0, 0, true).Temporizador(Parametros.DETONADOR_LAPSOS * Parametros.DETONADOR_TIEMPO_LAPSO);
            // An unarmed detonator resting on one of its colour sets it off.
            RulesTests.Apilar(matriz, 5, 5, 2, true);
            RulesTests.Apilar(matriz, 5, 5, 2, true);
            RulesTests.Apilar(matriz, 5, 5, 3);

            // Three steps (300 ms) leave one of the three cubes stacked at (5, 5).
            Paso(3);
            Assert.Equal(new[] { otroColor }, matriz.coleccion[2, 0]);
            Assert.Equal(new[] { lejos }, matriz.coleccion[3, 0]);
            Assert.Empty(matriz.coleccion[0, 0]);
            Assert.Empty(matriz.coleccion[1, 0]);
            Assert.Empty(matriz.coleccion[1, 1]);
            Assert.Single(matriz.coleccion[5, 5]);
        }

        [Fact]
        public void RemovedCubesDropIntoTheOtherBoardAfterTheQuietTime()
        {
            GameScene juego = Partida(Keys.Enter);
            RulesTests.Apilar(juego.matrices[0], 0, 0, 1);
            // Two colour-1 cubes sit at (0, 0), the top one an armed detonator, so two cubes are
            // removed from board 0.
            RulesTests.Apilar(juego.matrices[0], 0, 0, 1, true).Temporizador(Parametros.DETONADOR_LAPSOS * Parametros.DETONADOR_TIEMPO_LAPSO);

            // The second player drops its cubes in the far corner, away from where the sent ones
            // arrive.
            for (int i = 0; i < 5; i++)
            {
                Pulsar(Keys.L);
                // Each round is two presses of two steps, so the loop takes 20 steps.
                Pulsar(Keys.K);
            }
            // The removed cubes shrink for 51 steps before they are sent; a landing before the
            // quiet time has passed brings nothing.
            Paso(45);
            Assert.Equal(2, juego.transferencias[0].TotalCubosEntrada);
            Pulsar(Keys.M);
            Assert.Equal(1, juego.matrices[1].ObtenerTotalCubos());

            // This waits MSG_MAXIMO_MULTIPLICADOS milliseconds in 100 ms steps, twice the quiet
            // time RulesTests shows, before the next drop with M.
            Paso(Parametros.MSG_MAXIMO_MULTIPLICADOS / 100);
            Pulsar(Keys.M);
            Paso(20);
            // The lowest columns, in x-then-z order.
            foreach (var columna in new[] { juego.matrices[1].coleccion[0, 0], juego.matrices[1].coleccion[0, 1] })
                Assert.True(columna.Single() is { Color: 1, EsDetonador: false, PosicionBase: 0 });
        }

        [Fact]
        public void TheComputerPutsItsCubeInTheColumnItsScoringPrefersAndFallsFaster()
        {
            GameScene juego = Partida(Keys.D3);
            Matriz matriz = juego.matrices[1];
            // Every column is full but (3, 3), whose four neighbours are of the four colours.
            var colores = new Dictionary<(int, int), int> { [(2, 3)] = 0, [(4, 3)] = 1, [(3, 2)] = 2, [(3, 4)] = 3 };
            // Every column but (3, 3) gets twelve cubes, colour 0 except the four listed
            // neighbours.
            for (int x = 0; x < Matriz.MATRIZ_ANCHO; x++)
                for (int z = 0; z < Matriz.MATRIZ_ANCHO; z++)
                    for (int y = 0; y < 12 && (x, z) != (3, 3); y++)
                        RulesTests.Apilar(matriz, x, z, colores.GetValueOrDefault((x, z), 0));

            Paso();
            Jugador computadora = juego.jugadores[1];
            Assert.Equal((3, 3), (computadora.X, computadora.Z));
            // Fall speeds are per millisecond: one 100 ms step lowers the human's cube by
            // JUGADOR_VELOCIDAD_CAIDA * 100 and the computer's, started with D3, by
            // IA_VELOCIDAD_CAIDA[2] * 100, to four decimals.
            float humano = juego.jugadores[0].Cubo.PosicionBase, maquina = computadora.Cubo.PosicionBase;
            Paso();
            Assert.Equal(Parametros.JUGADOR_VELOCIDAD_CAIDA * 100, humano - juego.jugadores[0].Cubo.PosicionBase, 4);
            Assert.Equal(Parametros.IA_VELOCIDAD_CAIDA[2] * 100, maquina - computadora.Cubo.PosicionBase, 4);
        }
    }
}
