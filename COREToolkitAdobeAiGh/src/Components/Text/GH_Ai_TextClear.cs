/*
 * Removes all text from an Illustrator layer when Activate is true and passes the layer through to
 * the first output. The layer input is converted with CastGoo.ToAiLayer, and a missing or
 * unconvertible layer ends the solve with no outputs. Activate is echoed on the second output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextClear : GH_Component
    {
        public GH_Ai_TextClear()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Clear Text", "ClearTxt", "Clears text from the current layer", Constants.LongName, "Text")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "A Layer Object", GH_ParamAccess.item);
            // Defaults to true, so an unconnected Activate clears the layer every time the
            // component solves.
            pManager.AddBooleanParameter("Activate", "A", "The layer will be cleared if true", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "The modified Illustrator layer object", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Status", "S", "The Activate boolean status", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            IGH_Goo layerGoo = null;
            if (!DA.GetData(0, ref layerGoo)) return;
            AiLayer layer;
            if (!CastGoo.ToAiLayer(layerGoo, out layer)) return;

            bool activate = true;
            // The return value is ignored; if no value is read, activate keeps its initial value
            // of true.
            DA.GetData(1, ref activate);
        #endregion

        #region Compute
            if (activate)
            {
                // Runs before the layer is output, so the first output already reflects the
                // cleared text.
                layer.ClearText();
            }
        #endregion

        #region Set Data
            DA.SetData(0, layer);
            // Reports whether clearing ran in this solve.
            DA.SetData(1, activate);
            #endregion
        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_ClearAll_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("3cb75eed-fea0-4818-a2a9-8d5c116376b3"); }
        }
    }
}
