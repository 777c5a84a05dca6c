/*
 * Grasshopper component that, given an Illustrator document and a boolean switch, returns the
 * images currently selected in that document. The document is converted through CastGoo into an
 * AiDoc. GetSelectedImages is called only while the switch is true; otherwise an empty list is
 * sent out.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;


namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    public class GH_Ai_Img_GetBySel : GH_Component
    {
        public GH_Ai_Img_GetBySel()
          : base("Get Images by Selection", "SelImgs", "Get Selected Illustrator Images in an Illustrator Document", Constants.LongName, Constants.Images)
        {
        }

        #region Properties

        /// <summary>
        /// The hidden flag keeps this component out of the toolbar ribbon.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden | GH_Exposure.obscure | GH_Exposure.secondary;

        #endregion

        #region Methods

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
            // With a default of false, an unconnected switch leaves the query off, so the
            // selection is read only after the user sets it to true.
            pManager.AddBooleanParameter("Activate", "_A", "If true, the selected Illustrator Images will be returned", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Image.Name, Constants.Image.NickName, Constants.Image.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // gather input params
            IGH_Goo ghInDoc = null;
            if (!DA.GetData(0, ref ghInDoc)) return;
            AiDoc inDoc = null;
            if (!CastGoo.ToAiDoc(ghInDoc, ref inDoc)) return;
            bool run = true;
            // The return value is not checked, so if no boolean is read, run keeps its starting
            // value of true.
            DA.GetData(1, ref run);

            // define output params
            List<AiImage> outImgs = new List<AiImage>();

            // run component function 
            if (run) outImgs = inDoc.GetSelectedImages();

            // When run is false, this writes the empty list and replaces any images output by an
            // earlier solve.
            DA.SetDataList(0, outImgs);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Image_Get_By_Sel;
        #endregion

        #region Identity

        public override Guid ComponentGuid => new Guid("c785e962-146e-4bb5-b1de-bf76fca014a2");

        #endregion
    }
}
