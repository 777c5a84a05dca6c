/*
 * Grasshopper component that exports an Illustrator document to a PNG file through
 * AiDoc.ExportPNG. SolveInstance converts the generic input to an AiDoc, reads the folder, name,
 * background color and crop flag, and exports only when Save reads true. It registers no outputs.
 */
using System;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_ExportPng : GH_Component
    {
        public GH_Ai_ExportPng() : base("Export PNG ", "Export PNG", 
            "Export an Illustrator Document to a PNG file", 
            Constants.LongName, Constants.Exports ){}

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.primary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Input,
                GH_ParamAccess.item
                );

            pManager.AddTextParameter(Constants.Directory.Name, Constants.Directory.NickName,
                Constants.Directory.Input, GH_ParamAccess.item, string.Empty);
            pManager[1].Optional = true;

            pManager.AddTextParameter(Constants.FileName.Name, Constants.FileName.NickName,
                Constants.FileName.Input, GH_ParamAccess.item, string.Empty);
            pManager[2].Optional = true;

            // The background defaults to transparent and is passed to ExportPNG unchanged.
            pManager.AddColourParameter("Background Color", "B", "Image background color",
                GH_ParamAccess.item, System.Drawing.Color.Transparent);
            pManager[3].Optional = true;

            // Crop defaults to true, so the image is cropped to the artboard unless the user turns
            // it off.
            pManager.AddBooleanParameter("Crop", "C", "If true, the file will be "
                + "cropped to the Illustrator Artboard", GH_ParamAccess.item, true);
            pManager[4].Optional = true;

            pManager.AddBooleanParameter("Save", "_S", "If true, the Illustrator " +
                "Document will be saved to the file", GH_ParamAccess.item, false);
            pManager[5].Optional = true;
        }

        /// <summary>
        /// No outputs are registered; the component's only effect is the file it writes.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null; if (!DA.GetData(0, ref docGoo)) return;

            // A missing document, or one CastGoo cannot convert, ends the solve before any other
            // input is read.
            AiDoc doc = null; if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            string directory = string.Empty; DA.GetData(1, ref directory);
            string fileName = string.Empty; DA.GetData(2, ref fileName);

            var color = Color.Transparent; DA.GetData(3, ref color);

            var crop = true; DA.GetData(4, ref crop);
            
            var save = true;
            // Save defaults to false, so the export is skipped until it is set true; an explicit
            // false also skips it.
            if (DA.GetData(5, ref save))
                if (save)
                    doc.ExportPNG(directory, fileName, color, crop);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_PNG_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("a26d293e-98b5-4419-908d-1131c4bce5b0");
            }
        }
    }
}
