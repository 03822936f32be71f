/*
 * Wraps a loaded shader so callers can set its textures, matrices and colour as typed properties.
 * Each setter writes straight to the shader parameter with the matching name, and the constructor
 * selects Technique1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Graficos
{
    public class CubeEffect : Effect
    {
        public Texture2D DiffuseTextureBase
        {
            set { Parameters["BaseTexture"].SetValue(value); }
        }

        public Texture2D DiffuseTextureOver
        {
            set { Parameters["OverTexture"].SetValue(value); }
        }

        public Matrix World
        {
            set { Parameters["World"].SetValue(value); }
        }

        public Matrix View
        {
            set { Parameters["View"].SetValue(value); }
        }

        public Matrix Projection
        {
            set { Parameters["Projection"].SetValue(value); }
        }

        public Color Color
        {
            // The shader receives the colour as a Vector4 whose components lie in 0 to 1.
            set { Parameters["Color"].SetValue(value.ToVector4()); }
        }


        public CubeEffect(Effect _effect)
            : base(_effect)
        {
            CurrentTechnique = Techniques["Technique1"];
        }
    }
}
