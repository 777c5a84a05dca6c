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
    /// Grasshopper component that reads the text objects on one layer.
    /// </summary>
    public class GH_Ai_Txt_GetByLyr : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GH_Ai_Txt_GetByLyr()
          : base("Get Text by Layer", "TxtByLyr",
            "Gets the Illustrator Text objects on the current Illustrator Layer",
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
            // Accepts any goo; CastGoo.ToAiLayer decides whether it can be used as a layer.
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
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
            AiLayer _iLyr = null;
            // With no layer input the solve ends and the output stays empty.
            if (!DA.GetData<IGH_Goo>(0, ref _goo)) { return; }
            // Input that does not convert to an AiLayer also ends the solve with no output.
            if (!CastGoo.ToAiLayer(_goo, ref _iLyr)) { return; }
            // Only this layer is read, unlike the document variant that reads the whole document.
            List<AiText> _oTxt_find = _iLyr.GetTexts();
            DA.SetDataList(0, _oTxt_find);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Resources.ill_Text_Layer_01;

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid => new Guid("aea1f16d-01d5-4885-a1d0-987e17fb6960");
    }
}
