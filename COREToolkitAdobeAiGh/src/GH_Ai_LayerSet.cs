/*
 * Produces an AiLayer bound to an Illustrator document. The document input is converted through
 * CastGoo.ToAiDoc, and the optional name decides which AiLayer constructor runs. The layer goes to
 * the first output and the same document to the second, so further components can keep working
 * from that document.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Special;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Linq;

    /// <summary>
    ///     Creates an instance of the AiLayer class based on a AiDoc or Get a pre-created one
    /// </summary>
    public class GH_Ai_LayerSet : GH_Component
    {
        public GH_Ai_LayerSet()
          : base("Set Layer", "SetLyr",
              "Get or Add an Illustrator Layer from an Illustrator Document",
              Constants.LongName, Constants.Layers)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.primary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Document.Name}", $"{Constants.Document.NickName}", $"{Constants.Document.Input}", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", $"The Layer Name", GH_ParamAccess.item);
            // Because the name is optional, an unconnected name makes GetData return false and
            // selects the document-only constructor below.
            pManager[1].Optional = true;
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Output}", GH_ParamAccess.item);
            pManager.AddGenericParameter($"{Constants.Document.Name}", $"{Constants.Document.NickName}", $"{Constants.Document.Output}", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref obj)) return;
            if (!CastGoo.ToAiDoc(obj, ref doc)) return;
            string name = string.Empty;
            AiLayer layer = null;

            // With a name, the layer is built from the document and that name. Without one, the
            // document-only constructor is used and AiLayer decides the result.
            if (DA.GetData(1, ref name))
            {
                layer = new AiLayer(doc, name);
            }
            else
            {
                layer = new AiLayer(doc);
            }

            DA.SetData(0, layer);
            // The document is passed through so it can feed further components. The
            // layer-then-document order matches RegisterOutputParams.
            DA.SetData(1, doc);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Layer_Add_01;


        public override Guid ComponentGuid => new Guid("61a6ede1-dc61-40b9-a411-a427299c19a8");
    }
}
