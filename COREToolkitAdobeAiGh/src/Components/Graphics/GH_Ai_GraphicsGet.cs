/*
 * Grasshopper component that takes an Illustrator document as generic input and converts it to an
 * AiDoc with CastGoo. It asks the document for its graphics through GetGraphics and emits them as
 * a list.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;


namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Graphics
{
    public class GH_Ai_GraphicsGet : GH_Component
    {
        public GH_Ai_GraphicsGet()
          : base("Get Graphics", "GetGph", "Gets the Illustrator Document's Graphics", Constants.LongName, Constants.Graphics)
        {
        }

        #region Properties

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        #endregion

        #region Methods

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access lets one document yield every graphic that GetGraphics returns, rather
            // than a single item.
            pManager.AddGenericParameter(Constants.Graphic.Name, Constants.Graphic.NickName, Constants.Graphic.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // gather input params
            IGH_Goo ghInAiDoc = null;
            if (!DA.GetData(0, ref ghInAiDoc)) return;
            AiDoc inDoc = null;
            // Any failure to read or convert the document returns before the output is set, so
            // nothing is emitted for that solve.
            if (!CastGoo.ToAiDoc(ghInAiDoc, ref inDoc)) return;

            // define output params
            List<AiGraphic> outGphs = new List<AiGraphic>();

            // run code
            outGphs = inDoc.GetGraphics();

            // SetDataList writes each AiGraphic as a separate item in the output list, and an
            // empty list gives an empty output.
            DA.SetDataList(0, outGphs);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Graphics_Get_01;
        #endregion

        #region Identity

        public override Guid ComponentGuid => new Guid("6d17ba45-9b3c-439e-a4e5-403d9ef42c19");

        #endregion
    }
}
