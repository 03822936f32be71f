/*
 * Buffers cube colours sent toward the opponent. Enviar queues colours, Actualizar moves the queue
 * to an outgoing list after a quiet period, and Recibir or Eliminar drain that list. The quiet
 * period shrinks as the multiplier grows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Entidades
{
    public class Transferencia
    {
        int multiplicador, parcial, temporizador;
        List<int> listaEntrantes = new List<int>();
        List<int> listaSaliente = new List<int>();

        public int Multiplicador { get { return multiplicador; } }
        public int Tiempo { get { return Parametros.MSG_MAXIMO_MULTIPLICADOS / multiplicador - temporizador; } }
        public int TotalCubosEntrada { get { return listaEntrantes.Count; } }
        public int TotalCubosSalida { get { return listaSaliente.Count; } }
        public bool TieneEntrada { get { return listaEntrantes.Count > 0; } }
        public bool TieneSalida { get { return listaSaliente.Count > 0; } }


        public Transferencia()
        {
            temporizador = 0;
            multiplicador = 0;
            parcial = 0;
        }
        /// <summary>
        /// Each send restarts the wait. The first send sets the multiplier to 1, and each colour
        /// that differs from the last queued one raises it by one. The colour is then queued
        /// multiplier times, so red, red, blue queues R, R, B, B with multiplier 2.
        /// </summary>
        public void Enviar(Cubo cubo)
        {
            temporizador = 0;
            if (listaEntrantes.Count > 0)
            {
                if (listaEntrantes[listaEntrantes.Count - 1] != cubo.Color)
                {
                    parcial = 0;
                    multiplicador++;
                }
            }
            else
            {
                multiplicador = 1;
            }

            for(int x = 1; x <= multiplicador; x++)
            {
                listaEntrantes.Add(cubo.Color);
            }
            parcial++;
        }
        /// <summary>
        /// Returns the outgoing colours in reverse order of arrival and empties the list, or
        /// returns null when nothing is waiting.
        /// </summary>
        public int[] Recibir()
        {
            int[] resultado = null;
            if (listaSaliente.Count > 0)
            {
                listaSaliente.Reverse();
                resultado = listaSaliente.ToArray();
                listaSaliente.Clear();
            }
            return resultado;
        }
        /// <summary>
        /// Drops the oldest cubos entries, and a count at or above the list size clears the list.
        /// </summary>
        public void Eliminar(int cubos)
        {
            if (cubos < listaSaliente.Count)
            {
                listaSaliente.RemoveRange(0, cubos);
            }
            else
            {
                listaSaliente.Clear();
            }
        }
        public void EliminarTodo()
        {
            listaSaliente.Clear();
        }
        /// <summary>
        /// Adds tiempo only while colours are queued. Once the timer reaches
        /// MSG_MAXIMO_MULTIPLICADOS divided by the multiplier, the whole queue moves to the
        /// outgoing list, the counters reset and the method returns true.
        /// </summary>
        public bool Actualizar(int tiempo)
        {
            bool resultado = false;
            if (listaEntrantes.Count > 0)
            {
                temporizador += tiempo;

                if (temporizador >= Parametros.MSG_MAXIMO_MULTIPLICADOS / Multiplicador)
                {
                    temporizador = 0;
                    multiplicador = 0;
                    parcial = 0;
                    listaSaliente.AddRange(listaEntrantes);
                    listaEntrantes.Clear();

                    resultado = true;
                }
            }
            return resultado;
        }
    }
}
