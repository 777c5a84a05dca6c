using CORE.Toolkit.Adobe.Ai;
using CORE.Toolkit.Adobe.Ai.Gh;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    /// <summary>
    /// Grasshopper component that pairs each text with a closed curve and builds AiTextArea
    /// objects, attaching them to a layer only when a layer resolves and Bake is true.
    /// </summary>
    public class GH_Ai_Txt_AddArea : GH_Component
    {
        /// <summary>
        /// Each implementation of GH_Component must provide a public 
        /// constructor without any arguments.
        /// Category represents the Tab in which the component will appear, 
        /// Subcategory the panel. If you use non-existing tab or panel names, 
        /// new tabs/panels will automatically be created.
        /// </summary>
        public GH_Ai_Txt_AddArea()
          : base("Add Text Area", "AddTxtArea",
            "Add Illustrator Text object in a closed curve to an Illustrator Document",
            Constants.LongName, Constants.Texts)
        {
        }

        /// <summary>
        /// Listed in the primary group of its panel, ahead of the secondary Get components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Text", "T", "The contents of the Text Object", GH_ParamAccess.list);
            // Optional input; since GetDataList below returns false when nothing is collected, an
            // unconnected curve input still ends the solve with no output.
            pManager.AddCurveParameter("Curve", "C", "A Planar Closed Curve", GH_ParamAccess.list);
            pManager[1].Optional = true;
            // Accepts any goo here and converts it later with CastGoo.ToAiLayer, so a value that
            // fails to convert falls through to the layer-less branch without an error.
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Clear", "X", "If true, will clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Bake", "_B", "Text will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Registered as item access although a whole list is written to it.
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Output, GH_ParamAccess.item);
            //  Active Illustrator Layer
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Output, GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Set Data containers
            List<string> _iTxts = new List<string>();
            List<Curve> _iCrvs = new List<Curve>();
            //  Check for valid inputs
            if (!DA.GetDataList(0, _iTxts)) { return; }
            // Both lists must yield data before anything runs, so the padding below never indexes
            // an empty list.
            if (!DA.GetDataList(1, _iCrvs)) { return; }
            // Optional Inputs
            bool _iClr = false;
            // The defaults of false only apply when no value is connected; if GetData fails, the
            // solve stops before any text is built.
            if (!DA.GetData(3, ref _iClr)) { return; }
            bool _iBake = false;
            if (!DA.GetData(4, ref _iBake)) { return; }
            // Maintain Data Structure
            int _count = Math.Max(_iTxts.Count, _iCrvs.Count);
            // Loop Temporary Text to maintain data length
            for (int i = _iTxts.Count; i < _count; i++)
            {
                // Pads the shorter list by repeating its last item, e.g. 1 text and 3 curves
                // becomes 3 copies of that text, one per curve.
                _iTxts.Add(_iTxts[_iTxts.Count - 1]);
            }
            for (int i = _iCrvs.Count; i < _count; i++)
            {
                // Curves are padded the same way, so both lists end up exactly _count long and
                // share an index.
                _iCrvs.Add(_iCrvs[_iCrvs.Count - 1]);
            }
            // Optional inputs
            //  Create layer where the Text will be placed
            IGH_Goo _goo = null;
            AiLayer _iLyr = null;
            List<AiTextArea> _oTxt_list = new List<AiTextArea>();
            bool _hasLyr = DA.GetData(2, ref _goo);
            // A layer counts as present only if it was supplied and it converts; otherwise _iLyr
            // stays null.
            if (_hasLyr) _hasLyr = CastGoo.ToAiLayer(_goo, ref _iLyr);
            //  If Layer is there and Bake is true create
            //  text area objects associated with Layer
            if (_hasLyr && _iBake)
            {
                //  Add Text to Document 
                if (_iClr) { _iLyr.ClearText(); }
                // Clear runs only when a layer exists and Bake is true, and it happens before the
                // new areas are added, so the new text itself is not cleared.
                for (int i = 0; i < _count; i++)
                {
                    _oTxt_list.Add(new AiTextArea(_iLyr, _iTxts[i], _iCrvs[i]));
                }
                DA.SetDataList(0, _oTxt_list);
            }
            else // Create text area objects without a layer
            {
                for (int i = 0; i < _count; i++)
                {
                    // Without a layer or Bake, the areas are built from the text and curve alone.
                    _oTxt_list.Add(new AiTextArea(_iTxts[i], _iCrvs[i]));
                }
                DA.SetDataList(0, _oTxt_list);
            }
            //  Active Illustrator Layer
            DA.SetData(1, _iLyr);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Resources.ill_Text_Add_Frame_01;

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid => new Guid("aa929596-0ec1-48cd-adf2-8e953eaf474a");
    }
}
