/*
 * Draws a loaded model with its built-in BasicEffect lighting and a single texture, placed by a
 * translation-only world matrix built from the constructor's position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
// composición con sesgo de herencia

namespace Core.Clases
{
    internal class CubeModel
    {
        public Texture2D texture;

        public Model model { get; protected set; }

        public Matrix world = Matrix.Identity;
        public CubeModel(Model m, Texture2D t, Vector3 p)
        {
            texture = t;
            model = m;
            world = Matrix.CreateTranslation(p);
        }
        // mover el dibujado del modelo del objeto
        public void Draw(Camera camera)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                // The foreach casts each mesh effect to BasicEffect, so a model whose parts carry
                // any other effect type throws InvalidCastException here.
                foreach (BasicEffect e in mesh.Effects)
                {
                    e.VertexColorEnabled = false;
                    e.EnableDefaultLighting();
                    e.TextureEnabled = true;
                    e.Texture = texture;
                    e.Projection = camera.projection;
                    e.View = camera.view;
                    // Every mesh gets the same world matrix, with no bone transforms applied.
                    e.World = world;
                }
                mesh.Draw();
            }
        }
    }
}
