// Stand-in for Rhino's RhinoDoc: only the active document's model tolerance, which Rhino3dm lacks.
namespace Rhino
{
    public class RhinoDoc
    {
        static readonly RhinoDoc active = new RhinoDoc();

        /// <summary>
        /// There is no Rhino session here, so one document is always the active one.
        /// </summary>
        public static RhinoDoc ActiveDoc => active;

        public double ModelAbsoluteTolerance { get; set; } = 0.001;
    }
}
