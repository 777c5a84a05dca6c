/*
 * Creates Illustrator point text from strings and planes, where each plane sets the position and
 * rotation of the string at the same index. The two lists are first padded to the same length.
 * Texts are tied to the layer only when a layer casts to AiLayer and Bake is true; otherwise they
 * are built unattached. Both the text list and the layer are output.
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
    public class GH_Ai_Txt_AddPoint : GH_Component
    {
        public GH_Ai_Txt_AddPoint() : base("Add Text Point", "AddTxtPt", "Add Illustrator Text objects at a plane to an Illustrator Document", Constants.LongName, Constants.Texts) { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Text", "T", "The contents of the Text Object", GH_ParamAccess.list);
            pManager.AddPlaneParameter("Plane", "F", "The Text Object Plane, controls location and rotation", GH_ParamAccess.list);
            pManager[1].Optional = true;
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Clear", "X", "If true, the contents of the Illustrator Layer will be cleared before baking", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Bake", "_B", "If true, Illustrator Paths will be baked to the Illustrator Layer", GH_ParamAccess.item, false);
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
            List<Plane> planes = new List<Plane>();

            if (!DA.GetDataList(0, txts)) return;
            // If either list is missing, the solve ends before any output is set.
            if (!DA.GetDataList(1, planes)) return;

            bool clear = false;
            // Clear and Bake default to false, so these reads succeed without wires.
            if (!DA.GetData(3, ref clear)) return;
            bool bake = false;
            if (!DA.GetData(4, ref bake)) return;

            int textCount = txts.Count;
            int planeCount = planes.Count;
            // len is the larger count. With 2 strings and 5 planes, the second string is repeated
            // for planes 3 to 5. textCount and planeCount hold the original sizes, so the repeated
            // item stays the original last one while the lists grow.
            int len = Math.Max(textCount, planeCount);

            for (int i = txts.Count; i < len; i++) txts.Add(txts[textCount - 1]);
            for (int i = planes.Count; i < len; i++) planes.Add(planes[planeCount - 1]);

            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            List<AiTextPoint> texts = new List<AiTextPoint>();
            // A missing layer, or one that fails the cast, leaves hasLayer false, and that routes
            // the solve to the unattached branch even when Bake is true.
            bool hasLayer = DA.GetData(2, ref layerGoo);
            if (hasLayer) hasLayer = CastGoo.ToAiLayer(layerGoo, ref layer);

            if (hasLayer && bake)
            {
                // The layer's text is cleared before any new text is added, and only on the baking
                // path.
                if (clear) layer.ClearText();
                for (int i = 0; i < len; i++)
                {
                    texts.Add(new AiTextPoint(layer, txts[i], planes[i]));
                }
                DA.SetDataList(0, texts);
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    texts.Add(new AiTextPoint(txts[i], planes[i]));
                }
                DA.SetDataList(0, texts);
            }
            // The layer output is null whenever no layer was cast.
            DA.SetData(1, layer);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Add_Point_01;
        public override System.Guid ComponentGuid => new System.Guid("2db3c11f-f7ef-4384-882e-60772cda7b30");
    }
}
