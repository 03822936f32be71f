/*
 * Exposes a loaded shader Effect through write-only properties that store two textures, the three
 * transform matrices and two colors in its named parameters, and selects Technique1 when
 * constructed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    public class EntityEffect : Effect
    {
        /// <summary>
        /// TEXTURA DIFUSA PARA EL EFECTO DE MODELADO
        /// </summary>
        public Texture2D DiffuseTexture { set { Parameters["DiffuseTexture"].SetValue(value); } }
        public Texture2D LightTexture { set { Parameters["LightTexture"].SetValue(value); } }
        public Matrix World { set { Parameters["World"].SetValue(value); } }
        public Matrix View { set { Parameters["View"].SetValue(value); } }
        public Matrix Projection { set { Parameters["Projection"].SetValue(value); } }
        /// <summary>
        /// Both colors go to the shader as RGBA Vector4 values in 0 to 1; for example White is
        /// (1,1,1,1) and Black is (0,0,0,1).
        /// </summary>
        public Color ColorLight { set { Parameters["ColorLight"].SetValue(value.ToVector4()); } }
        public Color ColorFull { set { Parameters["ColorFull"].SetValue(value.ToVector4()); } }

        public EntityEffect(Effect _effect) : base(_effect)
        {
            CurrentTechnique = Techniques["Technique1"];
        }
    }
}
