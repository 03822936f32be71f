/*
 * Keeps a look-at view and a perspective projection built from public position, target, up and
 * aspect fields. Changing a field has no effect until RefrescarTransformaciones rebuilds both
 * matrices.
 */
using Microsoft.Xna.Framework;

namespace Game.Graficos
{
    public class Camara
    {
        public float AspectRatio;
        public Vector3 position;
        public Vector3 target;
        public Vector3 up;

        public Matrix view { get; protected set; }
        public Matrix projection { get; protected set; }

        public Camara(Vector3 position, Vector3 target, Vector3 up, float aspectRatio)
        {
            this.position = position;
            this.target = target;
            this.up = up;

            AspectRatio = aspectRatio;

            RefrescarTransformaciones();
        }

        public void RefrescarTransformaciones()
        {
            view = Matrix.CreateLookAt(position, target, up);
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, AspectRatio, 1, 100);
        }

        /// <summary>
        /// Rotates the stored position about the origin by gy degrees of yaw and gx degrees of
        /// pitch, then rebuilds only the view. The position field is left unchanged, so calls do
        /// not accumulate, and the next refresh discards the rotation.
        /// </summary>
        public void Rotar(int gx, int gy)
        {
            Matrix Transformacion = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(gy), MathHelper.ToRadians(gx), 0f);
            Vector3 nvpos = Vector3.Transform(position, Transformacion);
            view = Matrix.CreateLookAt(nvpos, target, up);
        }
    }
}
