/*
 * Builds a 6 by 6 textured square centred on the origin in the XY plane. It draws that square with
 * a BasicEffect, using the camera, viewport and world matrix passed to Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Game.Graficos
{
    class Plano
    {
        private VertexPositionTexture[] vertex;
        private VertexBuffer vertexBuffer;
        private Texture2D texture;
        private BasicEffect shader;
        private GraphicsDevice GraphicsDevice;

        /// <summary>
        /// Leaves the texture null until the four-argument Draw sets one.
        /// </summary>
        public Plano(GraphicsDevice _graphicsDevice)
            :this(_graphicsDevice, null)
        {
        }
        public Plano(GraphicsDevice _graphicsDevice, Texture2D texture)
        {
            this.texture = texture;
            this.GraphicsDevice = _graphicsDevice;
            shader = new BasicEffect(GraphicsDevice);

            List<VertexPositionTexture> _vertex = new List<VertexPositionTexture>();

            // Vertices run top-left, top-right, bottom-left, bottom-right, the order a triangle
            // strip needs for two triangles covering the square. The texture coordinates map the
            // whole image once.
            _vertex.Add(new VertexPositionTexture(new Vector3(-3, 3, 0), new Vector2(0, 0)));
            _vertex.Add(new VertexPositionTexture(new Vector3(3, 3, 0), new Vector2(1, 0)));
            _vertex.Add(new VertexPositionTexture(new Vector3(-3, -3, 0), new Vector2(0, 1)));
            _vertex.Add(new VertexPositionTexture(new Vector3(3, -3, 0), new Vector2(1, 1)));

            vertex = _vertex.ToArray();

            vertexBuffer = new VertexBuffer(GraphicsDevice, typeof(VertexPositionTexture), vertex.Length, BufferUsage.None);
            vertexBuffer.SetData(vertex);
        }

        /// <summary>
        /// The passed texture replaces the stored one and stays in place for later draws.
        /// </summary>
        public void Draw(Camara camara, Viewport vista, Matrix world, Texture2D _texture)
        {
            texture = _texture;
            Draw(camara, vista, world);
        }

        public void Draw(Camara camara, Viewport vista, Matrix world)
        {
            // Sets the viewport itself, so each call can target a different player's view.
            GraphicsDevice.Viewport = vista;
            GraphicsDevice.SetVertexBuffer(vertexBuffer);

            shader.TextureEnabled = true;
            shader.Texture = texture;
            shader.World = world;
            shader.View = camara.view;
            shader.Projection = camara.projection;

            foreach (EffectPass pass in shader.CurrentTechnique.Passes)
            {
                pass.Apply();
                GraphicsDevice.DrawUserPrimitives<VertexPositionTexture>(PrimitiveType.TriangleStrip, vertex, 0,2);
            }
        }
    }
}
