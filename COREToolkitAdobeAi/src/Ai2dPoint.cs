/*
 * Holds a mutable pair of double coordinates, built from raw values, from the origin by default,
 * or from a Rhino 2D or 3D point.
 */
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public class Ai2dPoint
    {
        public double x;
        public double y;

        public Ai2dPoint()
        {
            x = 0.0;
            y = 0.0;
        }
        public Ai2dPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        public Ai2dPoint(Point2d point)
        {
            x = point.X;
            y = point.Y;
        }
        /// <summary>
        /// Only X and Y are copied; the Z coordinate of the 3D point is dropped.
        /// </summary>
        public Ai2dPoint(Point3d point)
        {
            x = point.X;
            y = point.Y;
        }
    }
}
