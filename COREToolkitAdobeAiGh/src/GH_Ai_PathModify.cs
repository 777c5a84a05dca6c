/*
 * Changes the name and opacity of an Illustrator path object. SolveInstance converts the generic
 * input with AssignPath.SetPath, reads the optional name and opacity, and clamps opacity into the
 * range 0 to 1. It then calls AssignPath.ClonePath before any edit. A switch on PathType casts the
 * result to its concrete type, applies only the values that were supplied, and writes it out.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathModify : GH_Component
    {
        public GH_Ai_PathModify() : base(
          "Modify Illustrator Path", 
          "Modify Path", 
          "Modifies an Illustrator path's attributes", 
          Constants.LongName, 
          "Paths")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "A Path Object", GH_ParamAccess.item);

            pManager.AddTextParameter("Name", "N", "Set a new Artboard name", GH_ParamAccess.item);
            pManager[1].Optional = true;

            pManager.AddNumberParameter("Opacity", "O", "Modify the opacity of the path (0-1)", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "The updated path object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pgoo = null;
            if (!DA.GetData(0, ref pgoo)) return;

            AiPath apath = AssignPath.SetPath(pgoo);

            String s = String.Empty;
            // sflag and oflag record whether each optional input delivered a value. An unconnected
            // input therefore leaves that attribute as it was, instead of writing the empty string
            // or 1.0.
            bool sflag = DA.GetData(1, ref s);

            double o = 1.0;
            bool oflag = DA.GetData(2, ref o);
            // Opacity is clamped rather than rejected. For example, 1.4 becomes 1.0, -0.2 becomes
            // 0.0, and 0.35 passes unchanged.
            if (o > 1.0) o = 1.0;
            if (o < 0.0) o = 0.0;

            // The setters below act on the object returned by ClonePath, not on the one SetPath
            // produced from the input.
            apath = AssignPath.ClonePath(apath);

            // Unlike the fill and stroke components, point paths here take both the name and the
            // opacity.
            switch (apath.PathType)
            {
                case AiPath.PathTypes.Point:
                    AiPathPoint apoint = (AiPathPoint)apath;
                    if (sflag) apoint.Name = s;
                    if (oflag) apoint.Opacity = o;

                    DA.SetData(0, apoint);
                    break;
                case AiPath.PathTypes.Curve:
                    AiPathCurve acurve = (AiPathCurve)apath;
                    if (sflag) acurve.Name = s;
                    if (oflag) acurve.Opacity = o;

                    DA.SetData(0, acurve);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound acompound = (AiPathCompound)apath;
                    if (sflag) acompound.Name = s;
                    if (oflag) acompound.Opacity = o;

                    DA.SetData(0, acompound);
                    break;
                case AiPath.PathTypes.Empty:
                    AiPathEmpty aempty = (AiPathEmpty)apath;
                    if (sflag) aempty.Name = s;
                    if (oflag) aempty.Opacity = o;

                    DA.SetData(0, aempty);
                    break;
            }
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Modify_01;

        public override Guid ComponentGuid => new Guid("8ddbe2a0-ef76-4f0b-ba37-dd285eceb9c8");
    }
}
