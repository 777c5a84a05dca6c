/*
 * Three components handle Illustrator layers. One builds an AiLayer from a document and an
 * optional name, one lists a document's layers through GetLayers, and one clears the paths and
 * compound paths from a layer. Document and layer inputs arrive as generic goo and are converted
 * through CastGoo. When a conversion fails, the solve stops without output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Layer : GH_Component
    {
        public GH_Ai_Layer() : base("Layer", "Layer", "Gets or Adds a layer from an Illustrator document", Constants.LongName, "Layers") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "The Illustrator document", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The name of a layer", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "The Illustrator Document Layer Object", GH_ParamAccess.item);
            pManager.AddGenericParameter("Doc", "D", "The layer's source document", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            string name = string.Empty;
            AiLayer layer = null;
            // A supplied Name selects the AiLayer(doc, name) constructor, and otherwise
            // AiLayer(doc) is used; what each does inside the document lies in AiLayer.
            if (DA.GetData(1, ref name))
            {
                layer = new AiLayer(doc, name);
            }
            else
            {
                layer = new AiLayer(doc);
            }

            DA.SetData(0, layer);
            // Unlike the artboard component, this passes the input document object straight
            // through as its second output.
            DA.SetData(1, doc);
        }

        protected override Bitmap Icon => Resources.ill_Layer_Add_01;

        public override Guid ComponentGuid => new Guid("61a6ede1-dc61-40b9-a411-a427299c19a8");
    }

    public class GH_Ai_LayerClear : GH_Component
    {
        public GH_Ai_LayerClear() : base("Clear Paths", "Clear Paths", "Clear the paths on a Layer", Constants.LongName, "Paths") { }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "A Layer Object", GH_ParamAccess.item);
            // Activate defaults to true, so a connected layer is cleared as soon as this component
            // solves unless the input is set to false.
            pManager.AddBooleanParameter("Activate", "A", "The layer will be cleared if true", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "The modified Illustrator layer object", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Status", "S", "The Activate boolean status", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            if (!DA.GetData(0, ref layerGoo)) return;
            if (!CastGoo.ToAiLayer(layerGoo, ref layer)) return;

            bool clear = true;
            DA.GetData(1, ref clear);
            // Clearing happens on every solve while Activate is true, so it repeats whenever an
            // upstream value changes.
            if (clear)
            {
                // Plain paths and compound paths are cleared by separate calls, and both run so
                // that neither kind is left on the layer.
                layer.ClearPaths();
                layer.ClearCompoundPaths();
            }

            DA.SetData(0, layer);
            // Status echoes the Activate value and does not depend on whether the clear calls
            // succeed.
            DA.SetData(1, clear);
        }

        protected override Bitmap Icon => Resources.ill_Path_Clear_01;

        public override Guid ComponentGuid => new Guid("07a58b23-0717-4274-a983-9592fb5dd092");
    }

    public class GH_Ai_Layers : GH_Component
    {
        public GH_Ai_Layers() : base("Get Layers", "Layers", "Gets all the unlocked Illustrator layers in a document", Constants.LongName, "Layers") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Layers", "L", "The active Illustrator Document's Layer objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            System.Collections.Generic.List<AiLayer> layers = new System.Collections.Generic.List<AiLayer>();
            // GetLayers supplies the list that is output, one item per layer it returns.
            layers = doc.GetLayers();

            DA.SetDataList(0, layers);
        }

        protected override Bitmap Icon => Resources.ill_Layers_Get_01;

        public override Guid ComponentGuid => new Guid("52872206-8045-4490-a390-25966e5c6395");
    }
}
