/*
 * Grasshopper component that exports an Illustrator document to TIFF through AiDoc.ExportTIFF.
 * SolveInstance converts the generic input to an AiDoc and reads the folder, name,
 * multiple-artboard flag and resolution. It clamps resolution to 72–2400 and exports only when
 * Save reads true. It has no outputs.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_ExportTif : GH_Component
    {
        public GH_Ai_ExportTif() : base("Export TIFF", "Export TIFF", 
            "Export an Illustrator Document to a TIFF file", 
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

            // Multiple defaults to true and is handed to ExportTIFF as its last argument.
            pManager.AddBooleanParameter("Multiple Artboards", "M", "If true, "
                + "multiple files will be written per Illustrator Artboard",
                GH_ParamAccess.item, true);
            pManager[3].Optional = true;

            pManager.AddIntegerParameter("Resolution", "R", "The resolution of the "
                + "file from (72 - 2400)",
                GH_ParamAccess.item, 150);
            pManager[4].Optional = true;

            pManager.AddBooleanParameter("Save", "_S", "If true, the Illustrator " +
                "Document will be saved to the file", GH_ParamAccess.item, false);
            pManager[5].Optional = true;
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

            var multiple = true; DA.GetData(3, ref multiple);

            var resolution = 150; DA.GetData(4, ref resolution);
            // Resolution is clamped to the 72–2400 range the input describes: 50 becomes 72, 3000
            // becomes 2400, and the default 150 is unchanged.
            if (resolution < 72) resolution = 72;
            if (resolution > 2400) resolution = 2400;

            var save = true;
            // Save defaults to false, so the export is skipped until it is set true; an explicit
            // false also skips it.
            if (DA.GetData(5, ref save))
                if (save)
                    doc.ExportTIFF(directory, fileName, resolution, multiple);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_TIFF_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("fbb41ec8-9015-460d-8d84-00d65037a36c");
            }
        }
    }
}
