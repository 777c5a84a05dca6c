/*
 * Sets the fill colour of an Illustrator path object that arrives as generic data.
 * AssignPath.SetPath turns the input into an AiPath. A switch on its PathType then casts it to the
 * matching subclass, applies the colour and sends the path out. Point paths pass through
 * unchanged, and a PathType outside the four listed cases produces no output.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathFill : GH_Component
    {
        public GH_Ai_PathFill() : base(
          "Modify Illustrator Fill", 
          "Fill", 
          "Modifies an Illustrator path's fill graphics", 
          Constants.LongName, 
          "Paths")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "A Path Object", GH_ParamAccess.item);
            pManager[0].Optional = true;

            pManager.AddColourParameter("Fill Color", "C", "Set a new Fill Color", GH_ParamAccess.item);
            pManager[1].Optional = true;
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
            // cflag is true only when a colour arrived. With no colour, the path is forwarded with
            // its fill untouched, and the Black starting value is never written.
            bool cflag = DA.GetData(1, ref c);

            // Each case casts to its concrete type before setting FillColor and writing the
            // output. The Point case skips the colour entirely.
            switch (apath.PathType)
            {
                case AiPath.PathTypes.Point:
                    AiPathPoint apoint = (AiPathPoint)apath;
                    DA.SetData(0, apoint);
                    break;

                case AiPath.PathTypes.Curve:
                    AiPathCurve acurve = (AiPathCurve)apath;
                    if (cflag) acurve.FillColor = c;

                    DA.SetData(0, acurve);
                    break;

                case AiPath.PathTypes.Compound:
                    AiPathCompound acompound = (AiPathCompound)apath;
                    if (cflag) acompound.FillColor = c;

                    DA.SetData(0, acompound);
                    break;

                case AiPath.PathTypes.Empty:
                    AiPathEmpty aempty = (AiPathEmpty)apath;
                    if (cflag) aempty.FillColor = c;

                    DA.SetData(0, aempty);
                    break;
            }
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Fill_01;

        public override Guid ComponentGuid => new Guid("f04cd5be-85a2-48a9-84f9-0776e55d7ef8");
    }
}
