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
    /// Grasshopper component that writes a Bitmap to a directory as a jpeg or png file and always
    /// outputs the target path, whether or not it saved.
    /// </summary>
    public class GH_Ai_Utl_BitmapSave : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Utl_BitmapSave class.
        /// </summary>
        public GH_Ai_Utl_BitmapSave() : base(
            "Save Image",
            "BmpSave",
            "Save a Bitmap to an Image File",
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
            pManager.AddGenericParameter(
                "Bitmap",
                "B",
                "A Bitmap Object",
                GH_ParamAccess.item
                );
            pManager.AddTextParameter(
                Constants.Directory.Name,
                Constants.Directory.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.item
                );
            pManager.AddTextParameter(
                Constants.FileName.Name,
                Constants.FileName.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.item
                );
            // Extension takes the integer value of extensionType. Its default is jpeg, which is 0.
            pManager.AddIntegerParameter(
                "Extension",
                "E",
                "The file extension type",
                GH_ParamAccess.item,
                (int)extensionType.jpeg
                );

            // Index 3 is Extension, which is optional because it already has a default.
            pManager[3].Optional = true;

            pManager.AddBooleanParameter(
                "Save",
                "_S",
                "If true, the Bitmap Object will be saved to an Image File",
                GH_ParamAccess.item,
                false
                );

            // This cast relies on index 3 being the integer Extension parameter. Reordering the
            // inputs breaks it.
            Grasshopper.Kernel.Parameters.Param_Integer param = (Grasshopper.Kernel.Parameters.Param_Integer)pManager[3];
            // The enum members are listed as named values, so the input shows "jpeg" and "png"
            // instead of bare integers.
            foreach (var ext in Enum.GetValues(typeof(extensionType)))
            {
                param.AddNamedValue(ext.ToString(), (int)ext);
            }

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter(
                Constants.FilePath.Name,
                Constants.FilePath.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Bitmap bmp = null;
            if (!DA.GetData(0, ref bmp)) { return; }

            string directory = string.Empty;
            if (!DA.GetData(1, ref directory)) { return; }

            string name = string.Empty;
            if (!DA.GetData(2, ref name)) { return; }

            int extensionIndex = 0;
            if (!DA.GetData(3, ref extensionIndex)) { return; }
            // The cast does not check the range. An integer such as 5 turns into "5" as the
            // extension and is saved in the jpeg format.
            extensionType extType = (extensionType)extensionIndex;

            // Any extension the user typed in the file name is dropped and replaced by the chosen
            // type. For example, dir "C:\out" with name "a.png" and type jpeg gives
            // "C:\out\a.jpeg".
            string filePath = System.IO.Path.Combine(directory, System.IO.Path.GetFileNameWithoutExtension(name));
            filePath += "." + extType.ToString();

            bool save = false;
            if (!DA.GetData(4, ref save)) { return; }

            if (save == true)
            {
                // The save works on a copy, so disposing it never disposes the Bitmap still held
                // upstream; it is disposed even when the save throws.
                using (Bitmap copy = new Bitmap(bmp))
                {
                    // Any type other than png is saved as jpeg.
                    copy.Save(filePath, extType == extensionType.png ? ImageFormat.Png : ImageFormat.Jpeg);
                }
            }

            // The path is output even when Save is false, so downstream components can see where
            // the file would go.
            DA.SetData(0, filePath);
        }

        /// <summary>
        /// Member names double as the file extension text, so renaming a member changes the
        /// extension that gets written.
        /// </summary>
        enum extensionType
        {
            jpeg,
            png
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
            get { return new Guid("5e31b03b-d807-4c4a-9435-797f9ee01a5d"); }
        }
    }
}
