namespace FontContent
{
    /// <summary>
    /// One glyph's rectangle in the font's texture.
    /// </summary>
    public class Letra
    {
        public int x, y, w, h;

        public Letra(int x, int y, int w, int h)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
        }
    }
}
