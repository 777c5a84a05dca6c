/*
 * Builds a rectangle matching the document's size, centred on the world origin, and gives the
 * document a display string.
 */
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        Rectangle3d GetBoundary()
        {
            Plane plane = Plane.WorldXY;
            // Each interval spans half the size either side of zero, so a width of 800 gives -400
            // to 400.
            return new Rectangle3d
                (
                plane,
                new Interval(
                    -comObj.Width / 2,
                    comObj.Width / 2),
                new Interval(
                    -comObj.Height / 2,
                    comObj.Height / 2)
                );
        }

        public override string ToString()
        {
            return "Ai Document" + " | " + name;
        }
    }
}
