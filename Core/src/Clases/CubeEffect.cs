/*
 * Wraps a loaded shader Effect with write-only properties, each setter storing its value in the
 * shader parameter named by the string, and selects Technique1 at construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    public class CubeEffect:Effect
    {
        /// <summary>
        /// TEXTURA DIFUSA PARA EL EFECTO DE MODELADO
        /// </summary>
        public Texture2D DiffuseTextureBase { set { Parameters["BaseTexture"].SetValue(value); } }
        public Texture2D DiffuseTextureOver { set { Parameters["OverTexture"].SetValue(value); } }
        public Matrix World { set { Parameters["World"].SetValue(value); } }
        public Matrix View { set { Parameters["View"].SetValue(value); } }
        public Matrix Projection { set { Parameters["Projection"].SetValue(value); } }
        /// <summary>
        /// The color is sent as an RGBA Vector4 in 0 to 1; for example Color.Yellow becomes
        /// (1,1,0,1).
        /// </summary>
        public Color Color { set { Parameters["Color"].SetValue(value.ToVector4()); } }

        public CubeEffect(Effect _effect) : base(_effect)
        {
            CurrentTechnique = Techniques["Technique1"];
        }
    }
}
