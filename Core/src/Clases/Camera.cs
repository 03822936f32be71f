/*
 * Keeps a look-at camera: view comes from position, target and up, projection is a 45-degree
 * perspective with near plane 1 and far plane 100, and Rotations rebuilds only the view.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Core.Clases
{
    public class Camera
    {
        public Vector3 position;
        public Vector3 target;
        public Vector3 up;
        public Matrix view { get; protected set; }
        public Matrix projection { get; protected set; }
        public Camera(Vector3 position, Vector3 target, Vector3 up, float aspectRatio)
        {
            this.position = position;
            this.target = target;
            this.up = up;
            view = Matrix.CreateLookAt(position, target, up);
            projection = Matrix.CreatePerspectiveFieldOfView(
                (float) Math.PI/4, aspectRatio, 
                1f, 
                100f
            );
        }
        public void Rotations(int gx, int gy) {
            Matrix rotate=Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(gy), MathHelper.ToRadians(gx),0);
            // position itself is never written here, so gx and gy act as total angles from the
            // starting point; for example gy=90 turns it a quarter turn about Y around the world
            // origin.
            var position2 = Vector3.Transform(position,rotate);
            view = Matrix.CreateLookAt(position2, target, up);
        }
    }
}
