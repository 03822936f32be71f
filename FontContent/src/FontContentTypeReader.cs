using Microsoft.Xna.Framework.Content;

namespace FontContent
{
    /// <summary>
    /// Reads what FontContentTypeWriter writes, in its order: glyph count, minChar, maxChar, then
    /// x, y, w, h per glyph.
    /// </summary>
    public class FontContentTypeReader : ContentTypeReader<Fuente>
    {
        protected override Fuente Read(ContentReader input, Fuente existingInstance)
        {
            Fuente fuente = new Fuente();
            fuente.letras = new Letra[input.ReadInt32()];
            fuente.minChar = input.ReadInt32();
            fuente.maxChar = input.ReadInt32();
            for (int i = 0; i < fuente.letras.Length; i++)
                fuente.letras[i] = new Letra(input.ReadInt32(), input.ReadInt32(), input.ReadInt32(), input.ReadInt32());
            return fuente;
        }
    }
}
