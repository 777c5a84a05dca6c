/*
 * Sets the fill color of an Illustrator path. The input is converted with AssignPath.SetPath and
 * the optional color is read once. The path type then chooses the subclass whose FillColor
 * receives the color. Point paths pass through unchanged. Curve, compound and empty paths take the
 * color only when one was given. The same path object goes to the output, carrying any new fill.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Drawing;


    /// <summary>
    ///     The Grasshopper component for modifying the fill properties of an AiPath object
    /// </summary>
    public class GH_Ai_Pth_ModifyFill : GH_Component
    {
        public GH_Ai_Pth_ModifyFill()
          : base("Modify Path Fill", "ModFill",
              $"Modifies an Illustrator Path's Fill graphics",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.tertiary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Input}", GH_ParamAccess.item);
            pManager[0].Optional = true;
            pManager.AddColourParameter("Fill Color", "C", "Set the Illustrator Path Fill Color", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Input}", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            if (!DA.GetData(0, ref obj)) return;
            AiPath path = AssignPath.SetPath(obj);
            // A null result means the input could not be converted, so the warning names the
            // input's type and nothing is output.
            if (path == null) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Data conversion failed from " + obj.TypeName + " to Ai Path"); return; }
            Color color = Color.Black;
            // setFill records whether a color arrived, so the Color.Black placeholder is never
            // applied on its own.
            bool setFill = DA.GetData(1, ref color);

            switch (path.PathType)
            {
                case AiPath.PathTypes.Point:
                    // Point paths get no fill and are output as they came, even when a color is
                    // given.
                    AiPathPoint p = (AiPathPoint)path;
                    DA.SetData(0, p);
                    break;
                case AiPath.PathTypes.Curve:
                    AiPathCurve c = (AiPathCurve)path;
                    if (setFill) { c.FillColor = color; }
                    DA.SetData(0, c);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound cp = (AiPathCompound)path;
                    if (setFill) { cp.FillColor = color; }
                    DA.SetData(0, cp);
                    break;
                case AiPath.PathTypes.None:
                    // An empty path still takes the fill color, so it carries the setting even
                    // though it has no geometry.
                    AiPathEmpty e = (AiPathEmpty)path;
                    if (setFill) { e.FillColor = color; }
                    DA.SetData(0, e);
                    break;
                // Any other PathType value produces no output.
                default:
                    break;
            }
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_Fill_01;


        public override Guid ComponentGuid => new Guid("f04cd5be-85a2-48a9-84f9-0776e55d7ef8");
    }
}
