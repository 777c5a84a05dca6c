/*
 * Sets the stroke colour, width and dash pattern of an Illustrator path object. The input is
 * converted by AssignPath.SetPath, and the three optional values are read with flags that record
 * which arrived. A switch on PathType then casts the path to its concrete type before applying
 * them. Curve, compound and empty paths take the stroke values, point paths are forwarded
 * unchanged, and other types give no output.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathStroke : GH_Component
    {
        public GH_Ai_PathStroke() : base(
          "Modify Illustrator Stroke", 
          "Stroke", 
          "Modifies an Illustrator path's stroke graphics", 
          Constants.LongName,
          "Paths")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "A Path Object", GH_ParamAccess.item);

            pManager.AddColourParameter("Stroke Color", "C", "Set a new Stroke Color", GH_ParamAccess.item);
            pManager[1].Optional = true;

            pManager.AddNumberParameter("Width", "W", "Set the path Stroke Width", GH_ParamAccess.item);
            pManager[2].Optional = true;

            // Pattern uses list access, so the whole list of numbers is assigned as the stroke
            // pattern in one step.
            pManager.AddNumberParameter("Pattern", "P", "Set the path Stroke Pattern", GH_ParamAccess.list);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "The updated path object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo pgoo = null;
            if (!DA.GetData(0, ref pgoo)) return;

            AiPath apath = AssignPath.SetPath(pgoo);

            Color c = Color.Black;
            // Each flag is true only when its input delivered data. The Black, 1.0 and empty
            // starting values are never written, because every setter below is guarded by its
            // flag.
            bool cflag = DA.GetData(1, ref c);

            double w = 1.0;
            bool wflag = DA.GetData(2, ref w);

            List<double> p = new List<double>();
            // With nothing connected, GetDataList returns false, so an absent pattern leaves the
            // existing one in place.
            bool pflag = DA.GetDataList(3, p);

            switch (apath.PathType)
            {
                // Point paths skip all three setters and are sent out exactly as SetPath converted
                // them.
                case AiPath.PathTypes.Point:
                    AiPathPoint apoint = (AiPathPoint)apath;
                    DA.SetData(0, apoint);
                    break;

                case AiPath.PathTypes.Curve:
                    AiPathCurve acurve = (AiPathCurve)apath;
                    if (cflag) acurve.StrokeColor = c;
                    if (wflag) acurve.Width = w;
                    if (pflag) acurve.Pattern = p;

                    DA.SetData(0, acurve);
                    break;

                case AiPath.PathTypes.Compound:
                    AiPathCompound acompound = (AiPathCompound)apath;
                    if (cflag) acompound.StrokeColor = c;
                    if (wflag) acompound.Width = w;
                    if (pflag) acompound.Pattern = p;

                    DA.SetData(0, acompound);
                    break;

                case AiPath.PathTypes.Empty:
                    AiPathEmpty aempty = (AiPathEmpty)apath;
                    if (cflag) aempty.StrokeColor = c;
                    if (wflag) aempty.Width = w;
                    if (pflag) aempty.Pattern = p;

                    DA.SetData(0, aempty);
                    break;
            }
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Stroke_01;

        public override Guid ComponentGuid => new Guid("272faaa2-c2bf-4618-8a2e-f2a7264d3afb");
    }
}
