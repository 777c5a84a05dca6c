/*
 * Recovers Rhino geometry from an Illustrator path. The input is converted with
 * AssignPath.SetPath, and the path type picks the subclass to cast to before reading its Geometry.
 * A failed conversion raises a warning that names the input's type, and an empty path yields a
 * null output.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;


    /// <summary>
    ///     The Grasshopper component for deconstructing an AiPath object into a Rhino Geometry object
    /// </summary>
    public class GH_Ai_Pth_Deconstruct : GH_Component
    {
        public GH_Ai_Pth_Deconstruct()
          : base("Deconstruct Path", "DePath",
              $"Deconstruct an Illustrator Path",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.tertiary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Input}", GH_ParamAccess.item);
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Geometry", "G", $"The Rhino Geometry equivalent of the Path", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            if (!DA.GetData(0, ref obj)) return;
            AiPath path = AssignPath.SetPath(obj);
            // A null result means the input could not be converted. The warning uses the goo's
            // TypeName so the user sees which kind of data was passed.
            if (path == null) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Data conversion failed from " + obj.TypeName + " to Ai Path"); return; }

            switch (path.PathType)
            {
                case AiPath.PathTypes.Point:
                    // PathType decides the cast, so each type must belong to its matching
                    // subclass: Point to AiPathPoint, Curve to AiPathCurve and Compound to
                    // AiPathCompound. A mismatch would throw InvalidCastException.
                    AiPathPoint point = (AiPathPoint)path;
                    DA.SetData(0, point.Geometry);
                    break;
                case AiPath.PathTypes.Curve:
                    AiPathCurve curve = (AiPathCurve)path;
                    DA.SetData(0, curve.Geometry);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound comp = (AiPathCompound)path;
                    DA.SetData(0, comp.Geometry);
                    break;
                case AiPath.PathTypes.None:
                    // Setting null gives this item no geometry, since an empty path has none.
                    DA.SetData(0, null);
                    break;
                // Any other PathType value leaves the output unset.
                default:
                    break;
            }
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_De_01;


        public override Guid ComponentGuid => new Guid("f280ffc7-9d10-4217-8e67-a952bff0b292");
    }
}
