/*
 * Builds colored line-list vertices for two 20-by-20 reference grids through the origin, one in
 * the XY plane and one in the XZ plane, and uploads them to a vertex buffer while also keeping the
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    /// <summary>
    /// Clase que genera una grilla de dibujo en el buffer de memoria del grafico
    /// </summary>
    public class Grid
    {
        public VertexPositionColor[] vertex;
        public VertexBuffer vertexBuffer;
        // parte de la clase que construye la grilla
        public Grid(GraphicsDevice graphicsDevice)
        {
            // Each loop adds a pair of end points per line, so consecutive vertices form one
            // segment; 4 loops of 21 lines give 168 vertices, or 84 segments.
            List<VertexPositionColor> vertices = new List<VertexPositionColor>();
            for(int y = -10; y <= 10; y++)
            {
                // Red lines run along X in the z=0 plane, one for each y.
                vertices.Add(new VertexPositionColor(new Vector3(10, y, 0), Color.Red));
                vertices.Add(new VertexPositionColor(new Vector3(-10, y, 0), Color.Red));
            }
            for (int x = -10; x <= 10; x++)
            {
                vertices.Add(new VertexPositionColor(new Vector3(x, 10, 0), Color.Cyan));
                vertices.Add(new VertexPositionColor(new Vector3(x, -10, 0), Color.Cyan));
            }
            for (int y = -10; y <= 10; y++)
            {
                // The loop variable y is the z coordinate here, giving green lines along X that
                // lie in the y=0 plane.
                vertices.Add(new VertexPositionColor(new Vector3(10, 0, y), Color.Green));
                vertices.Add(new VertexPositionColor(new Vector3(-10, 0, y), Color.Green));
            }
            for (int x = -10; x <= 10; x++)
            {
                vertices.Add(new VertexPositionColor(new Vector3(x, 0, 10), Color.Cyan));
                vertices.Add(new VertexPositionColor(new Vector3(x, 0, -10), Color.Cyan));
            }
            vertex = vertices.ToArray();
            vertexBuffer = new VertexBuffer(
                graphicsDevice,
                typeof(VertexPositionColor),
                vertex.Length,
                BufferUsage.None
           );
            vertexBuffer.SetData(vertex);
        }
    }
}
