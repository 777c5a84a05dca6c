using CORE.Toolkit.Adobe.Ai;
using CORE.Toolkit.Adobe.Ai.Gh;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    /// <summary>
    /// Grasshopper component that returns the selected text objects of a document while Activate is
    /// true.
    /// </summary>
    public class GH_Ai_Txt_GetBySel : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GH_Ai_Txt_GetBySel()
          : base("Get Text by Selection", "TxtBySel",
            "Gets the currently selected Illustrator Text objects",
            Constants.LongName, Constants.Texts)
        {
        }
        /// <summary>
        /// Shown in the secondary group, with the other Get components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Accepts any goo; CastGoo.ToAiDoc decides whether it can be used as a document.
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
            // Defaults to false, so nothing is read until the user turns it on.
            pManager.AddBooleanParameter("Activate", "_A", "If true, the selected Illustrator Text Objects will be returned", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Use the pManager object to register your output parameters.
            // Output parameters do not have default values, but they too must have the correct access type.
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Outputs, GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo _goo = null;
            AiDoc _iDoc = null;
            if (!DA.GetData<IGH_Goo>(0, ref _goo)) { return; }
            // Input that does not convert to an AiDoc ends the solve with no output.
            if (!CastGoo.ToAiDoc(_goo, ref _iDoc)) { return; }
            bool _iActivate = true;
            // The return value is ignored; if no value is read, _iActivate keeps its initial true.
            DA.GetData(1, ref _iActivate);
            // Starts empty so that an inactive component still writes an empty list rather than
            // leaving the output unset.
            List<AiText> _oTxt_find = new List<AiText>();
            //  Get selected Text objects
            if (_iActivate) _oTxt_find = _iDoc.GetSelectedTexts();
            // The selection is read only when Activate is true, and only then is the application
            // queried.
            DA.SetDataList(0, _oTxt_find);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Resources.ill_Text_Selection_01;

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid => new Guid("ec559eae-5779-406a-be60-52bd3a026f53");
    }
}
