namespace FontContent
{
    /// <summary>
    /// A bitmap font: the glyph rectangles for the characters from minChar to maxChar.
    /// </summary>
    public class Fuente
    {
        public int minChar, maxChar;
        public Letra[] letras;
    }
}
