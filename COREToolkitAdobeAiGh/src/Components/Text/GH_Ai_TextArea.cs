/*
 * Builds area-text objects that fill closed curves in an Illustrator document. SolveInstance reads
 * a list of strings and a list of curves, pads the shorter list to the length of the longer, and
 * pairs them by index. When a layer casts successfully and Bake is true, each pair is created on
 * that layer after an optional ClearText. Otherwise the same pairs are built without a layer. The
 * layer, or null, is passed on through the second output.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextArea : GH_Component
    {
        public GH_Ai_TextArea() : base(
          "Add Text Area", 
          "+TxtArea", 
          "Add Text in a closed curve to an Illustrator document", 
          Constants.LongName, 
          "Text")
        {
        }
        
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance returns as soon as either the text list or the curve list yields
            // nothing, so both must carry data before any area is produced.
            pManager.AddTextParameter("Text", "T", "The text to be written in Illustrator", GH_ParamAccess.list);
            pManager.AddCurveParameter("Curve", "C", "A closed and planar curve", GH_ParamAccess.list);
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Layer", "L", "An Illustrator layer", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Bake", "B", "Text will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "An Illustrator Text", GH_ParamAccess.item);
            pManager.AddGenericParameter("Layer", "L", "The path's source layer", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<String> texts = new List<String>(); List<Curve> curves = new List<Curve>();
            if (!DA.GetDataList(0, texts)) return;
            if (!DA.GetDataList(1, curves)) return;

            bool clear = false;
            if (!DA.GetData(3, ref clear)) return;

            bool bake = false;
            if (!DA.GetData(4, ref bake)) return;

            // Padding repeats each list's last element. For example, 3 texts and 1 curve give
            // count 3 and curves become [c0, c0, c0]. This needs both lists to be non-empty, which
            // the early returns above ensure.
            int count = Math.Max(texts.Count, curves.Count);
            for (int i = texts.Count; i < count; i++) { texts.Add(texts[texts.Count - 1]); }
            for (int i = curves.Count; i < count; i++) { curves.Add(curves[curves.Count - 1]); }

            Grasshopper.Kernel.Types.IGH_Goo layerGoo = null;
            AiLayer layer = null;
            List<AiTextArea> textAreas = new List<AiTextArea>();

            bool hasLayer = DA.GetData(2, ref layerGoo);
            // hasLayer ends true only when data arrived and CastGoo could turn it into an AiLayer,
            // and a failed cast leaves layer null.
            if (hasLayer) hasLayer = CastGoo.ToAiLayer(layerGoo, ref layer);

            if (hasLayer && bake)
            {
                // Clearing runs before any area is created, so the areas added below are not among
                // what ClearText removes.
                if (clear) layer.ClearText();

                for (int i = 0; i < count; i++) 
                {
                    textAreas.Add(new AiTextArea(layer, texts[i], curves[i]));
                }

                DA.SetDataList(0, textAreas);
            }
            else
            {
                // Without a usable layer, or with Bake false, the areas are built through the
                // layer-less constructor, so output 0 still carries one area per pair.
                for (int i = 0; i < count; i++)
                {
                    textAreas.Add(new AiTextArea(texts[i], curves[i]));
                }

                DA.SetDataList(0, textAreas);
            }

            // layer stays null when no valid layer was given.
            DA.SetData(1, layer);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Text_Add_Frame_01;

        public override Guid ComponentGuid => new Guid("aa929596-0ec1-48cd-adf2-8e953eaf474a");
    }
}
