/*
 * Clears text from an Illustrator layer: SolveInstance casts the input to AiLayer, calls ClearText
 * when Activate is true, and outputs both the layer and the Activate value.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_Clear : Grasshopper.Kernel.GH_Component
    {
        public GH_Ai_Txt_Clear() : base("Clear Text", "ClearTxt", "Clears Illustrator Text objects from the current Illustrator Layer", Constants.LongName, Constants.Texts) { }

        public override Grasshopper.Kernel.GH_Exposure Exposure => Grasshopper.Kernel.GH_Exposure.quarternary;

        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddBooleanParameter("Activate", "_A", "If true, the Illustrator Layer will be cleared", Grasshopper.Kernel.GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Output, Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddBooleanParameter("Status", "S", "The Activate boolean status", Grasshopper.Kernel.GH_ParamAccess.item);
        }

        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo layerGoo = null;
            AiLayer layer = null;

            if (!DA.GetData(0, ref layerGoo)) return;
            // With no layer, or one that is not an AiLayer, the solve stops and neither output is
            // set.
            if (!CastGoo.ToAiLayer(layerGoo, ref layer)) return;

            bool activate = true;
            // Activate defaults to true, so wiring in only a layer clears it on every solve.
            DA.GetData(1, ref activate);

            if (activate)
            {
                layer.ClearText();
            }

            DA.SetData(0, layer);
            // Status repeats the Activate value used, whether or not clearing ran.
            DA.SetData(1, activate);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_ClearAll_01;
        public override System.Guid ComponentGuid => new System.Guid("3cb75eed-fea0-4818-a2a9-8d5c116376b3");
    }
}
