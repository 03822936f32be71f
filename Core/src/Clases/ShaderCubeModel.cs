/*
 * Draws a model through one shared CubeEffect: the constructor puts that effect on every mesh part
 * and builds a translation world matrix, and Draw feeds it the diffuse and emissive textures, the
 * camera matrices, a yellow color and the world before each mesh is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    internal class ShaderCubeModel
    {
        public Texture2D difusa;
        public Texture2D emisiva;
        public Texture2D sobre;
        public Model model { get; protected set; }
        public Matrix world = Matrix.Identity;
        public ShaderCubeModel(Model m, Effect e, Texture2D d, Texture2D te, Texture2D o, Vector3 p)
        {
            difusa = d;
            emisiva = te;
            sobre = o;
            model = m;
            // Every part of every mesh gets this effect.
            foreach (ModelMesh mesh in model.Meshes)
                foreach (ModelMeshPart part in mesh.MeshParts)
                    part.Effect = e;
            world = Matrix.CreateTranslation(p);
        }
        // mover el dibujado del modelo del objeto
        public void Draw(Camera camera)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                // This cast requires the effect passed to the constructor to be a CubeEffect, even
                // though that parameter is typed Effect; an effect of any other type throws
                // InvalidCastException.
                foreach (CubeEffect e in mesh.Effects)
                {
                    // datos de texturas
                    e.DiffuseTextureBase = difusa;
                    // The emisiva texture goes to the shader's OverTexture parameter.
                    e.DiffuseTextureOver = emisiva;
                    // datos de cámara
                    e.Projection = camera.projection;
                    e.View = camera.view;
                    // descripcion lumínica
                    e.Color = Color.Yellow;
                    // punto de dibujado
                    e.World = world;
                }
                // dibujado del modelo
                mesh.Draw();
            }
        }

    }
}
