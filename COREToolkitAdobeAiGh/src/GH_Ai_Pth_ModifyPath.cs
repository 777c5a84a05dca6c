/*
 * Reads one path input, converts it with AssignPath.SetPath, and gives back a clone with its name
 * and opacity optionally changed. A failed conversion raises a warning and ends the solve with no
 * output. The name and opacity inputs are read next, and opacity is clamped before the path is
 * cloned. The clone is then cast by its PathType, and only the supplied properties are written to
 * it.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;


    /// <summary>
    ///     The Grasshopper component for modifying the properties of an AiPath
    /// </summary>
    public class GH_Ai_Pth_ModifyPath : GH_Component
    {
        public GH_Ai_Pth_ModifyPath()
          : base("Modify Path", "ModPath",
              $"Modifies an Illustrator Path properties",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.tertiary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Only this input is required. Without data the solve returns at once and leaves the
            // output empty.
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Input}", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", $"Set the Path name", GH_ParamAccess.item);
            pManager[1].Optional = true;
            // The parameter itself accepts any number, so the 0 to 1 range is enforced only by the
            // clamp in SolveInstance.
            pManager.AddNumberParameter("Opacity", "O", $"Set the Path opacity (0-1)", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Output}", GH_ParamAccess.item);
        }


        /// <summary>
        /// Name and opacity change only when their inputs supply data. The change is applied to a
        /// clone, not to the incoming path.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            if (!DA.GetData(0, ref obj)) return;
            AiPath path = AssignPath.SetPath(obj);
            // The warning names the type of the input that could not be converted, and the
            // component outputs nothing.
            if (path == null) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Data conversion failed from " + obj.TypeName + " to Ai Path"); return; }
            string name = string.Empty;
            // The flag is true only when input 1 supplied a value, so the default name is never
            // written.
            bool nameResult = DA.GetData(1, ref name);
            double opacity = 1.0;
            // When no opacity is given, the default 1.0 is still clamped but never written,
            // because opResult is false.
            bool opResult = DA.GetData(2, ref opacity);

            // Opacity is clamped to 0 to 1. For example, 1.4 becomes 1.0 and -0.2 becomes 0.0.
            if (opacity > 1.0) opacity = 1.0;
            if (opacity < 0.0) opacity = 0.0;

            //Fix to force the clone
            path = AssignPath.ClonePath(path);

            // Each case casts to the subtype matching its PathType and writes the same two
            // properties.
            switch (path.PathType)
            {
                case AiPath.PathTypes.Point:
                    AiPathPoint p = (AiPathPoint)path;
                    if (nameResult) { p.Name = name; }
                    if (opResult) { p.Opacity = opacity; }
                    DA.SetData(0, p);
                    break;
                case AiPath.PathTypes.Curve:
                    AiPathCurve c = (AiPathCurve)path;
                    if (nameResult) { c.Name = name; }
                    if (opResult) { c.Opacity = opacity; }
                    DA.SetData(0, c);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound cp = (AiPathCompound)path;
                    if (nameResult) { cp.Name = name; }
                    if (opResult) { cp.Opacity = opacity; }
                    DA.SetData(0, cp);
                    break;
                case AiPath.PathTypes.None:
                    AiPathEmpty e = (AiPathEmpty)path;
                    if (nameResult) { e.Name = name; }
                    if (opResult) { e.Opacity = opacity; }
                    DA.SetData(0, e);
                    break;
                // A PathType outside the four cases sets no output.
                default:
                    break;
            }
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_Modify_01;


        /// <summary>
        /// Grasshopper uses this GUID to identify the component in saved definitions, so it must
        /// stay unchanged.
        /// </summary>
        public override Guid ComponentGuid => new Guid("8ddbe2a0-ef76-4f0b-ba37-dd285eceb9c8");
    }
}
