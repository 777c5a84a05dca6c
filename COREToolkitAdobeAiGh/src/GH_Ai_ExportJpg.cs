/*
 * Grasshopper component that exports an Illustrator document to a JPEG file through
 * AiDoc.ExportJPEG. SolveInstance converts the generic input to an AiDoc and reads the folder,
 * name, background color, crop flag and quality. It clamps quality to 0–100 and exports only when
 * Save reads true. It has no outputs.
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
    public class GH_Ai_ExportJpg : GH_Component
    {
        public GH_Ai_ExportJpg() : base("Export JPG ", "Export JPG", 
            "Export an Illustrator Document to a JPEG file", 
            Constants.LongName, Constants.Exports ){}

        public override GH_Exposure Exposure
        {
            get
            {
                // Primary exposure puts it in the first group of its panel, next to PNG and TIFF
                // export; DXF export and Save As are in the secondary group.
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

            // The background defaults to transparent and goes to ExportJPEG unchanged.
            pManager.AddColourParameter("Background Color", "B", "Image background color",
                GH_ParamAccess.item, System.Drawing.Color.Transparent);
            pManager[3].Optional = true;

            pManager.AddBooleanParameter("Crop", "C", "If true, the file will be "
                + "cropped to the artboard", GH_ParamAccess.item, true);
            pManager[4].Optional = true;

            pManager.AddIntegerParameter("Quality", "Q", "The quality of the jpeg file (0 - 100)",
                GH_ParamAccess.item, 100);
            pManager[5].Optional = true;

            pManager.AddBooleanParameter("Save", "_S", "If true, the Illustrator " +
                "Document will be saved to the file", GH_ParamAccess.item, false);
            pManager[6].Optional = true;
        }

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

            var quality = 100; DA.GetData(5, ref quality);
            // Quality is clamped into 0–100 before export: 150 becomes 100, -5 becomes 0, and 80
            // stays 80.
            if (quality < 0) quality = 0;
            if (quality > 100) quality = 100;

            var save = true;
            // Save defaults to false, so the export is skipped until it is set true; an explicit
            // false also skips it.
            if (DA.GetData(6, ref save))
                if (save)
                    doc.ExportJPEG(directory, fileName, quality, color, crop);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_JPG_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("3f1a8d95-f3fd-486d-861e-9ca4f4483fb8");
            }
        }
    }
}
