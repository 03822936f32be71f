using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    class Vista
    {
        public Model model;
        public Texture2D diffuse;
        public Texture2D light;
        public EntityEffect shader;

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content, string path)
        {
            // A base name "x" loads "x_model", "x_diffuse" and "x_light".
            model = content.Load<Model>(path + "_model");
            diffuse = content.Load<Texture2D>(path + "_diffuse");
            light = content.Load<Texture2D>(path + "_light");
            // Shader de dibujado
            shader = new EntityEffect(content.Load<Effect>("entityShader"));
            // Every part of every mesh is given this effect, since Draw casts every mesh effect
            // to EntityEffect.
            foreach (ModelMesh mesh in model.Meshes)
                foreach (ModelMeshPart part in mesh.MeshParts)
                    part.Effect = shader;
        }
        
        /// <summary>
        /// DRAW TRANSFORMA EL MODELO EN MALLA PARA DIBUJARLO
        /// </summary>
        /// <param name="camera">camara que contiene View,proyection,viewport,target</param>
        public void Draw(Camera camera)
        {
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach(ModelMesh mesh in model.Meshes)
            {
                foreach (EntityEffect effect in mesh.Effects)
                {
                    effect.DiffuseTexture = diffuse;
                    effect.LightTexture = light;
                    // These colours are fixed values that are resent on every draw.
                    effect.ColorFull = Color.Black;
                    effect.ColorLight = Color.White;
                    effect.Projection = camera.projection;
                    effect.View = camera.view;
                    effect.World = world * transforms[mesh.ParentBone.Index];
                }
                // recien hace el dibujado con el efecto
                mesh.Draw();
            }
        }
        /// <summary>
        /// world stays Identity unless a caller assigns it.
        /// </summary>
        public Matrix world = Matrix.Identity;
    }
}
