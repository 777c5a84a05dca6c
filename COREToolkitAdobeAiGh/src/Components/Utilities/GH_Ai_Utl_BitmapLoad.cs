using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Rhino.Geometry;
using Grasshopper.Kernel;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Utilities
{
    /// <summary>
    /// Grasshopper component that reads an image file from a path into a System.Drawing Bitmap, but
    /// only while the Open input is true.
    /// </summary>
    public class GH_Ai_Utl_BitmapLoad : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Utl_BitmapLoad class.
        /// </summary>
        public GH_Ai_Utl_BitmapLoad() : base(
            "Open Image",
            "BmpOpen",
            "Open a Bitmap Image from a File Path",
            Constants.LongName,
            Constants.Utilities)
        { }

        /// <summary>
        /// Sets the exposure level for the component.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.hidden; }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter(
                Constants.FilePath.Name,
                Constants.FilePath.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.item
                );
            // Open defaults to false, so nothing is read from disk until the user switches it on.
            pManager.AddBooleanParameter(
                "Open",
                "_O",
                "If true, the Image file will be opened and converted to a Bitmap object",
                GH_ParamAccess.item,
                false
                );
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The output is registered as a list, but the solver sets only a single Bitmap on it.
            pManager.AddGenericParameter(
                "Bitmap",
                "B",
                "A Bitmap Object",
                GH_ParamAccess.list
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string path = string.Empty;
            // Without a path the solve ends early and leaves the output empty.
            if (!DA.GetData(0, ref path)) { return; }

            bool open = false;
            if (!DA.GetData(1, ref open)) { return; }

            // When Open is false the output stays empty rather than holding the last loaded
            // bitmap.
            if (open)
            {
                // The Bitmap constructor throws if the file is missing or is not an image format
                // it can decode. Grasshopper then reports this as a runtime error on the
                // component.
                Bitmap bmp = new Bitmap(path);
                DA.SetData(0, bmp);
            }


        }


        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => null;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions, so changing it
            // breaks files that already use it.
            get { return new Guid("bcca7826-88c2-46d7-b4a4-460facc8fbc4"); }
        }
    }
}
