/*
 * Unit tests of cube resting, board queries, detonator stages, Contador, player movement and
 * transfers, with no running game. Apilar also serves GameTests, setting up chains and full boards
 * without any falling.
 */
using System;
using Game;
using Game.Entidades;
using Game.Servicios;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Sets a cube at rest on top of column (x, z).
        /// </summary>
        internal static Cubo Apilar(Matriz matriz, int x, int z, int color, bool detonador = false)
        {
            // The steps run in this order: move to the column, rest on the current top cube (or on
            // the floor through null when the column is empty), then register with the board.
            // Columns must therefore be built bottom up.
            Cubo cubo = new Cubo(color, detonador);
            cubo.MoverPosicionHorizontal(x, z);
            var columna = matriz.coleccion[x, z];
            cubo.Posar(columna.Count > 0 ? columna[columna.Count - 1] : null);
            matriz.Posar(cubo);
            return cubo;
        }

        [Fact]
        public void CubesRestExactlyOnTheFloorAndOnEachOther()
        {
            Cubo bajo = new Cubo(0, false);
            // Caer gets uneven amounts, one of them negative, so Posar(null) must snap the base to
            // exactly 0.
            bajo.Caer(-3.7f);
            bajo.Caer(3.75f);
            bajo.Posar(null);
            Assert.Equal(0, bajo.PosicionBase);
            Cubo alto = Cubo.GenerarCuboTransferencia(1);
            Assert.Equal(Parametros.ALTURA_INICIAL, alto.PosicionBase);
            alto.Caer(9.93f);
            alto.Posar(bajo);
            // Resting is exact, not within a tolerance, and a cube is one unit tall, so its centre
            // is half a unit above its base: y 1.5.
            Assert.True(alto.PosicionBase == bajo.PosicionSuper);
            Assert.Equal(1, alto.PosicionBase);
            alto.MoverPosicionHorizontal(2, 3);
            Assert.Equal(new Vector3(2, 1.5f, 3), alto.Posicion);
        }

        [Fact]
        public void ColumnQueriesStopAtTheBoardsEdges()
        {
            Matriz matriz = new Matriz();
            Apilar(matriz, 0, 0, 2);
            Cubo arriba = Apilar(matriz, 0, 0, 3);
            Apilar(matriz, 5, 5, 3);
            // Columns with 0 < x + z < 10 get one colour-1 cube; on a 6-wide board that skips only
            // (0, 0) and (5, 5), so the total is 34 + 2 + 1 = 37.
            for (int x = 0; x < Matriz.MATRIZ_ANCHO; x++)
                for (int z = 0; z < Matriz.MATRIZ_ANCHO; z++)
                    if (x + z > 0 && x + z < 10)
                        Apilar(matriz, x, z, 1);

            // An out-of-range column or height gives null rather than throwing; height 2 in column
            // (0, 0) is just above its top cube.
            Assert.Null(matriz.ObtenerCubo(-1, 0, 0));
            Assert.Null(matriz.ObtenerCubo(0, 6, 0));
            Assert.Null(matriz.ObtenerCubo(0, 0, -1));
            Assert.Null(matriz.ObtenerCubo(0, 0, 2));
            Assert.Same(arriba, matriz.ObtenerCubo(0, 0, 1));
            Assert.Equal(new Vector3(0, 1, 0), arriba.MatrizPosicion);
            Assert.Equal(1, matriz.ObtenerColorColumna(5, 5, 3));
            Assert.Equal(2, matriz.ObtenerPosado(0, 0));
            Assert.Equal(37, matriz.ObtenerTotalCubos());

            // Every column holds one cube but (0, 0), which holds two.
            matriz.ObtenerColumnaMenor(out int menorX, out int menorZ);
            Assert.Equal((0, 1), (menorX, menorZ));

            Cubo cayendo = Cubo.GenerarCuboTransferencia(0);
            // The base goes from 2.01 to 1.99 above the floor, past the top of a two-cube stack,
            // and only then may the cube rest.
            cayendo.Caer(Parametros.ALTURA_INICIAL - 2.01f);
            Assert.False(matriz.ComprobarPosar(cayendo));
            cayendo.Caer(0.02f);
            Assert.True(matriz.ComprobarPosar(cayendo));
        }

        [Fact]
        public void ADetonatorCountsDownItsStagesThenIsArmed()
        {
            Cubo detonador = new Cubo(0, true);
            for (int lapso = 0; lapso < Parametros.DETONADOR_LAPSOS; lapso++)
            {
                Assert.Equal(lapso, detonador.Lapso);
                Assert.False(detonador.EstaArmado);
                detonador.Temporizador(Parametros.DETONADOR_TIEMPO_LAPSO);
            }
            Assert.True(detonador.EstaArmado);
            // Still an index into the countdown textures, one per stage.
            Assert.Equal(Parametros.DETONADOR_LAPSOS - 1, detonador.Lapso);
        }

        [Fact]
        public void ContadorStepsEveryIntervalAndWraps()
        {
            Contador contador = new Contador(50, 4);
            Func<int, GameTime> paso = ms => new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
            // For Contador(50, 4), 49 ms is not a full interval; 1 ms more makes 50 and Valor 1;
            // 150 ms adds three steps to reach 4, which wraps to 0.
            contador.Update(paso(49));
            Assert.Equal(0, contador.Valor);
            contador.Update(paso(1));
            Assert.Equal(1, contador.Valor);
            contador.Update(paso(150));
            Assert.Equal(0, contador.Valor);
        }

        [Fact]
        public void JugadorMovesItsCubeWithItsColumn()
        {
            Jugador jugador = new Jugador();
            // The cube follows its player's column at height index 0, whatever X and Z this move
            // gives.
            jugador.MoverHorizontal(1, -1);
            Assert.Equal(new Vector3(jugador.X, 0, jugador.Z), jugador.Cubo.MatrizPosicion);
            jugador.Posicionar(5, 0);
            Assert.Equal(new Vector3(5, 0, 0), jugador.Cubo.MatrizPosicion);
            jugador.MoverVertical(2);
            Assert.Equal(Parametros.ALTURA_INICIAL - 2, jugador.Cubo.PosicionBase);
            jugador.NuevoCubo(0);
            Assert.Equal(new Vector3(5, 0, 0), jugador.Cubo.MatrizPosicion);
            Assert.Equal(Parametros.ALTURA_INICIAL, jugador.Cubo.PosicionBase);
        }

        [Fact]
        public void TransferenciaMultipliesOnColourChangesAndReleasesAfterTheQuietTime()
        {
            Transferencia transferencia = new Transferencia();
            transferencia.Enviar(new Cubo(2, false));
            transferencia.Enviar(new Cubo(2, false));
            // The colour change from 2 to 3 doubles the multiplier, so the colour-3 cube counts
            // twice: 1 + 1 + 2 = 4.
            transferencia.Enviar(new Cubo(3, false));
            Assert.Equal(2, transferencia.Multiplicador);
            Assert.Equal(4, transferencia.TotalCubosEntrada);

            int quieto = Parametros.MSG_MAXIMO_MULTIPLICADOS / 2;
            // The quiet time is half of MSG_MAXIMO_MULTIPLICADOS: one millisecond short releases
            // nothing, and the last one releases the cubes, newest colour first.
            Assert.False(transferencia.Actualizar(quieto - 1));
            Assert.Null(transferencia.Recibir());
            Assert.True(transferencia.Actualizar(1));
            Assert.False(transferencia.TieneEntrada);
            Assert.Equal(new[] { 3, 3, 2, 2 }, transferencia.Recibir());
        }
    }
}
