/*
 * Builds Illustrator text-on-path objects from strings and curves. SolveInstance pads both lists
 * to the same length and creates one AiTextCurve per index. When a layer is given, casts to
 * AiLayer and Bake is true, each text is created with that layer, after the layer's text is
 * cleared if Clear is set. Otherwise the texts are built without a layer. The text list and the
 * layer go to the two outputs.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Drawing;

using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_AddPath : GH_Component
    {
        public GH_Ai_Txt_AddPath() : base("Add Text Path", "AddTxtPath", "Add an Illustrator Text object to an Illustrator Document", Constants.LongName, Constants.Texts) { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Text", "T", "The contents of the Text Object", GH_ParamAccess.list);
            pManager.AddCurveParameter("Curve", "C", "The curve to write the text along", GH_ParamAccess.list);
            pManager[1].Optional = true;
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Clear", "X", "If true, will clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Bake", "_B", "Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Output, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<string> txts = new List<string>();
            List<Curve> curves = new List<Curve>();

            // Both lists must be read before anything else; if either read fails, the solve ends
            // with no outputs.
            if (!DA.GetDataList(0, txts)) return;
            if (!DA.GetDataList(1, curves)) return;

            bool clear = false;
            // Clear and Bake default to false, so these reads normally succeed even when nothing
            // is wired in.
            if (!DA.GetData(3, ref clear)) return;
            bool bake = false;
            if (!DA.GetData(4, ref bake)) return;


            int textCount = txts.Count;
            int curveCount = curves.Count;
            // Padding repeats the last entry of the shorter list, so 3 strings and 1 curve give
            // len 3 with that curve used for all three texts. textCount and curveCount keep the
            // original sizes, so the index stays on the original last item while the lists grow.
            int len = Math.Max(textCount, curveCount);

            for (int i = txts.Count; i < len; i++)
            {
                txts.Add(txts[textCount - 1]);
            }

            for (int i = curves.Count; i < len; i++)
            {
                curves.Add(curves[curveCount - 1]);
            }

            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            List<AiTextCurve> texts = new List<AiTextCurve>();
            // hasLayer is true only when a layer was given and cast to AiLayer. Without that, nothing
            // is baked even when Bake is true.
            bool hasLayer = DA.GetData(2, ref layerGoo);
            if (hasLayer) hasLayer = CastGoo.ToAiLayer(layerGoo, ref layer);
            if (hasLayer && bake)
            {
                // Clearing happens only when a layer is present and Bake is true.
                if (clear) layer.ClearText();
                for (int i = 0; i < len; i++)
                {
                    // Only this branch uses the constructor that takes the layer; the else branch
                    // uses the two-argument form.
                    texts.Add(new AiTextCurve(layer, txts[i], curves[i]));
                }
                DA.SetDataList(0, texts);
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    texts.Add(new AiTextCurve(txts[i], curves[i]));
                }
                DA.SetDataList(0, texts);
            }
            // layer stays null when no layer was given or the cast failed, and in that case the
            // Layer output carries null.
            DA.SetData(1, layer);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Add_Path_01;
        public override System.Guid ComponentGuid => new System.Guid("35c6149c-9697-46f2-bb96-96532a3aa35b");
    }
}
