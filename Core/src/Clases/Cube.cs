/*
 * Builds a cube spanning -1 to 1 on each axis as a plain array of 36 vertices, one triangle list
 * with six faces of two triangles each; every vertex carries its face's outward normal and a
 * texture coordinate, and no GPU buffer is made here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    /// <summary>
    /// Clase que genera el buffer de vertices para un cubo
    /// </summary>
    public class Cube
    {
        /// <summary>
        /// Six vertices per face in the order front, back, left, right, top, bottom; a triangle
        /// list draw over the whole array takes 12 primitives.
        /// </summary>
        public VertexPositionNormalTexture[] Vertices;

        /// <summary>
        /// Each face repeats two corners so its second triangle shares the first one's diagonal;
        /// for example front vertices 2 and 3 are both (1,-1,1), and 1 and 4 are both (-1,1,1).
        /// </summary>
        public Cube(int s)
        {
            // tl and tr carry V=1 and bl and br carry V=0, so on the four side faces the y=-1 edge
            // gets the bottom row of the texture and the y=1 edge the top row.
            var bl = new Vector2(0, 0);
            var br = new Vector2(1, 0);
            var tl = new Vector2(0, 1);
            var tr = new Vector2(1, 1);

            // In XNA, Forward is (0,0,-1) and Backward is (0,0,1), so the face at z=1 takes back
            // and the face at z=-1 takes front, leaving every normal pointing out of the cube.
            var back = Vector3.Backward;
            var front = Vector3.Forward;
            var left = Vector3.Left;
            var right = Vector3.Right;
            var top = Vector3.Up;
            var bottom = Vector3.Down;

            // Any change to a face must keep six consecutive entries with the same normal, because
            // a triangle list reads the array three vertices at a time.
            Vertices = new VertexPositionNormalTexture[]
            {
                // front
                new VertexPositionNormalTexture(new Vector3(-1,-1, 1), back, tl), // 0
                new VertexPositionNormalTexture(new Vector3(-1, 1, 1), back, bl), // 1
                new VertexPositionNormalTexture(new Vector3( 1,-1, 1), back, tr), // 2
                new VertexPositionNormalTexture(new Vector3( 1,-1, 1), back, tr), // 3
                new VertexPositionNormalTexture(new Vector3(-1, 1, 1), back, bl), // 4
                new VertexPositionNormalTexture(new Vector3( 1, 1, 1), back, br), // 5
                // back
                new VertexPositionNormalTexture(new Vector3( 1,-1,-1), front, tl),  // 6
                new VertexPositionNormalTexture(new Vector3( 1, 1,-1), front, bl),  // 7
                new VertexPositionNormalTexture(new Vector3(-1,-1,-1), front, tr),  // 8
                new VertexPositionNormalTexture(new Vector3(-1,-1,-1), front, tr),  // 9
                new VertexPositionNormalTexture(new Vector3( 1, 1,-1), front, bl),  // 10
                new VertexPositionNormalTexture(new Vector3(-1, 1,-1), front, br),  // 11
                // left
                new VertexPositionNormalTexture(new Vector3(-1,-1,-1), left, tl),   // 12
                new VertexPositionNormalTexture(new Vector3(-1, 1,-1), left, bl),   // 13
                new VertexPositionNormalTexture(new Vector3(-1,-1, 1), left, tr),   // 14
                new VertexPositionNormalTexture(new Vector3(-1,-1, 1), left, tr),   // 15
                new VertexPositionNormalTexture(new Vector3(-1, 1,-1), left, bl),   // 16
                new VertexPositionNormalTexture(new Vector3(-1, 1, 1), left, br),   // 17
                // right
                new VertexPositionNormalTexture(new Vector3( 1,-1, 1), right, tl),  // 18
                new VertexPositionNormalTexture(new Vector3( 1, 1, 1), right, bl),  // 19
                new VertexPositionNormalTexture(new Vector3( 1,-1,-1), right, tr),  // 20
                new VertexPositionNormalTexture(new Vector3( 1,-1,-1), right, tr),  // 21
                new VertexPositionNormalTexture(new Vector3( 1, 1, 1), right, bl),  // 22
                new VertexPositionNormalTexture(new Vector3( 1, 1,-1), right, br),  // 23
                // top
                new VertexPositionNormalTexture(new Vector3(-1, 1, 1), top, tl),    // 24
                new VertexPositionNormalTexture(new Vector3(-1, 1,-1), top, bl),    // 25
                new VertexPositionNormalTexture(new Vector3( 1, 1, 1), top, tr),    // 26
                new VertexPositionNormalTexture(new Vector3( 1, 1, 1), top, tr),    // 27
                new VertexPositionNormalTexture(new Vector3(-1, 1,-1), top, bl),    // 28
                new VertexPositionNormalTexture(new Vector3( 1, 1,-1), top, br),    // 29
                // bottom
                new VertexPositionNormalTexture(new Vector3(-1,-1,-1), bottom, tl), // 30
                new VertexPositionNormalTexture(new Vector3(-1,-1, 1), bottom, bl), // 31
                new VertexPositionNormalTexture(new Vector3( 1,-1,-1), bottom, tr), // 32
                new VertexPositionNormalTexture(new Vector3( 1,-1,-1), bottom, tr), // 33
                new VertexPositionNormalTexture(new Vector3(-1,-1, 1), bottom, bl), // 34
                new VertexPositionNormalTexture(new Vector3( 1,-1, 1), bottom, br), // 35
            };

        }
    }
}
