/*
 * Lists the layers of an Illustrator document. The single input is converted with CastGoo.ToAiDoc,
 * and the list from doc.GetLayers is written to an output with list access.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Collections.Generic;


    /// <summary>
    ///     Get a list of AiLayers of an AiDoc
    /// </summary>
    public class GH_Ai_LayersGet : GH_Component
    {
        public GH_Ai_LayersGet()
          : base("Get Layers", "GetLyrs",
              "Gets all the unlocked Illustrator Layers in a Illustrator Document",
              Constants.LongName, Constants.Layers)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.primary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Document.Name}", $"{Constants.Document.NickName}", $"{Constants.Document.Input}", GH_ParamAccess.item);
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access means one solve emits the whole layer list at once. The output name adds
            // an "s" to the shared layer name.
            pManager.AddGenericParameter($"{Constants.Layer.Name}s", $"{Constants.Layer.NickName}", $"{Constants.Layer.Outputs}", GH_ParamAccess.list);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref obj)) return;
            if (!CastGoo.ToAiDoc(obj, ref doc)) return;
            List<AiLayer> layers = new List<AiLayer>();
            // The output holds the layers GetLayers returns, in the order it returns them.
            layers = doc.GetLayers();

            DA.SetDataList(0, layers);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Layers_Get_01;


        public override Guid ComponentGuid => new Guid("52872206-8045-4490-a390-25966e5c6395");
    }
}
