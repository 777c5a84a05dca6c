/*
 * Copies an incoming path and applies any supplied stroke color, width and dash pattern to the
 * copy. SetPath both converts and clones, so geometry such as curves, circles or Breps becomes a
 * path first and the upstream item stays unchanged. Each optional value is applied only when its
 * GetData call reports success, so unconnected inputs leave the copied values in place. Point
 * paths pass through with no stroke changes.
 */
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Pth_ModifyStroke : GH_Component
    {
        public GH_Ai_Pth_ModifyStroke() : base("Modify Path Stroke", "ModStroke", "Modifies an Illustrator Path's Stroke graphics", Constants.LongName, Constants.Paths) { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Input, GH_ParamAccess.item);
            pManager.AddColourParameter("Stroke Color", "C", "Set the Illustrator Path Stroke Color", GH_ParamAccess.item);
            // Inputs 1 to 3 are optional, so the solve still runs with only a path connected.
            pManager[1].Optional = true;
            pManager.AddNumberParameter("Width", "W", "Set the Illustrator Path Stroke Width", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddNumberParameter("Pattern", "P", "Set the Illustrator Path Stroke Pattern", GH_ParamAccess.list);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo input = null;
            if (!DA.GetData(0, ref input))  return;
            AiPath path = input.SetPath();
            // A null from SetPath means no conversion applied. The warning includes the goo's
            // TypeName so the user can see which input type was rejected.
            if (path == null) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Data conversion failed from " + input.TypeName + " to Ai Path"); return; }

            // The defaults (black, width 1, an empty list) are only placeholders. Each set flag
            // records whether the matching input delivered data, and only then is the value copied
            // onto the path.
            Color strokeColor = Color.Black; bool setStroke = DA.GetData(1, ref strokeColor);
            double width = 1; bool setWidth = DA.GetData(2, ref width);
            // setPattern follows GetDataList's result; when it reports success, the whole list
            // replaces the path's pattern.
            List<double> pattern = new List<double>(); bool setPattern = DA.GetDataList(3, pattern);

            // Each case casts to the subclass that matches PathType and sets the stroke properties
            // on that object before outputting it.
            switch (path.PathType)
            {
                // Point paths are output as copied; none of the stroke inputs are applied to them.
                case AiPath.PathTypes.Point:
                    AiPathPoint point = (AiPathPoint)path;
                    DA.SetData(0, point);
                    break;
                case AiPath.PathTypes.Curve:
                    AiPathCurve curve = (AiPathCurve)path;
                    if (setStroke) curve.StrokeColor = strokeColor;
                    if (setWidth) curve.Width = width;
                    if (setPattern) curve.Pattern = pattern;
                    DA.SetData(0, curve);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound compound = (AiPathCompound)path;
                    if (setStroke) compound.StrokeColor = strokeColor;
                    if (setWidth) compound.Width = width;
                    if (setPattern) compound.Pattern = pattern;
                    DA.SetData(0, compound);
                    break;
                // Empty paths still receive the stroke settings, the same as curves and compounds.
                case AiPath.PathTypes.None:
                    AiPathEmpty empty = (AiPathEmpty)path;
                    if (setStroke) empty.StrokeColor = strokeColor;
                    if (setWidth) empty.Width = width;
                    if (setPattern) empty.Pattern = pattern;
                    DA.SetData(0, empty);
                    break;
            }
        }

        protected override Bitmap Icon => Properties.Resources.ill_Path_Stroke_01;

        /// <summary>
        /// Saved Grasshopper definitions locate this component by its fixed Guid, so it has to stay
        /// the same.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("272faaa2-c2bf-4618-8a2e-f2a7264d3afb");       
    }
}
