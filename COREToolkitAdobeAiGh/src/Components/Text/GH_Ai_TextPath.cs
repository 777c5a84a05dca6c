/*
 * Builds Illustrator text objects that run along curves, one per pair of content string and curve.
 * The two lists are padded to equal length by repeating each one's last item. When a convertible
 * layer is connected and Bake is true, the objects are created on that layer, optionally after
 * clearing its text; otherwise they are created without a layer. The layer variable, which stays
 * null when no layer was connected, goes to the second output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextPath : GH_Component
    {
        public GH_Ai_TextPath()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Add Text Path", "+TxtPath", "Add a Text object to an Illustrator document", Constants.LongName, "Text")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Text", "T", "The text object to be written in Illustrator", GH_ParamAccess.list);
            pManager.AddCurveParameter("Curve", "C", "The curve to write the text along", GH_ParamAccess.list);
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Layer", "L", "An Illustrator layer", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Bake", "B", "Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "An Illustrator Text Object", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "The path's source layer", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            //Catch aggregate input
            List<string> contentsList = new List<string>();
            List<Curve> curveList = new List<Curve>();
            // A failed list read ends the solve before any output is set.
            if (!DA.GetDataList(0, contentsList)) return;
            if (!DA.GetDataList(1, curveList)) return;

            //Clear Write 
            bool clear = false;
            // Clear and Bake default to false when unconnected.
            if (!DA.GetData(3, ref clear)) return;

            //Write Path
            bool bake = false;
            if (!DA.GetData(4, ref bake)) return;

        #endregion

        #region Align data

            // For example, 4 strings and 1 curve give 4, and the single curve is reused for every
            // string.
            int maxCount = Math.Max(contentsList.Count, curveList.Count);

            for (int i = contentsList.Count; i < maxCount; i++)
                contentsList.Add(contentsList[contentsList.Count - 1]);
            
            for (int i = curveList.Count; i < maxCount; i++)
                curveList.Add(curveList[curveList.Count - 1]);

        #endregion

        #region Compute
            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            List<AiTextCurve> textList = new List<AiTextCurve>();
            // The layer is read only here, after alignment. A missing layer or a failed
            // CastGoo.ToAiLayer leaves hasLayer false, which routes to the unbaked branch.
            bool hasLayer = DA.GetData(2, ref layerGoo);
            if (hasLayer) hasLayer = CastGoo.ToAiLayer(layerGoo, out layer);

            if (hasLayer && bake)
            {
                // Existing text on the layer is cleared only when baking, and before the new
                // objects are created.
                if (clear)
                    layer.ClearText();

                for (int i = 0; i < maxCount; i++)
                {
                    // The constructor that takes a layer is used only for baked text.
                    textList.Add(new AiTextCurve(layer, contentsList[i], curveList[i]));
                }
                DA.SetDataList(0, textList);
            }
            else
            {
                for (int i = 0; i < maxCount; i++)
                {
                    // The two-argument constructor takes no layer and is used whenever baking is
                    // off or no layer was converted.
                    textList.Add(new AiTextCurve(contentsList[i], curveList[i]));
                }
                DA.SetDataList(0, textList);
            }

        #endregion

        #region Set Data
            // Outputs whatever layer was converted, even when Bake is false, and null when no
            // layer was connected.
            DA.SetData(1, layer);
            #endregion
        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Add_Path_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("35c6149c-9697-46f2-bb96-96532a3aa35b"); }
        }
    }
}
