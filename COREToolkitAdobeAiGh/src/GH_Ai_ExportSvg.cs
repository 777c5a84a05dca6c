/*
 * Exports an Illustrator document to SVG from a Grasshopper component. Seven inputs are registered
 * at indices 0 to 6 in RegisterInputParams and read by the same indices in SolveInstance, so the
 * two methods must change together. After input 0 is converted to an AiDoc through
 * CastGoo.ToAiDoc, the remaining values are collected with their defaults. They are passed to
 * AiDoc.ExportSVG in the order directory, file name, digits, embed, multiple, and only when Save
 * is true. The component produces no output.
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
    /// <summary>
    /// Component that exports an Illustrator document to SVG with coordinate precision, raster
    /// embedding and per-artboard options; it has no outputs.
    /// </summary>
    public class GH_Ai_ExportSvg : GH_Component
    {
        public GH_Ai_ExportSvg() : base("Export SVG ", "Export SVG", 
            "Export an Illustrator Document to an SVG file", 
            Constants.LongName, Constants.Exports ){}

        public override GH_Exposure Exposure
        {
            get
            {
                // Secondary exposure groups this component with the DXF export, below the primary
                // GIF export.
                return GH_Exposure.secondary;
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

            // The default of 4 digits is repeated as the initial value in SolveInstance, so the
            // two must be kept equal.
            pManager.AddIntegerParameter("Significant Digits ", "S", "Significant digit rounding " +
                "for all control point coordinates (1-7)",
                GH_ParamAccess.item, 4);
            pManager[3].Optional = true;

            // Embedding defaults to true both here and in SolveInstance.
            pManager.AddBooleanParameter("Embed Raster", "R", "If true, raster images will be embedded",
                GH_ParamAccess.item, true);
            pManager[4].Optional = true;

            pManager.AddBooleanParameter("Multiple Artboards", "M", "If true, "
                + "multiple files will be written per artboard",
                GH_ParamAccess.item, true);
            pManager[5].Optional = true;

            // Save defaults to false, so placing the component writes nothing until the input is
            // set to true.
            pManager.AddBooleanParameter("Save", "_S", "If true, the Illustrator " +
                "Document will be saved to the file", GH_ParamAccess.item, false);
            pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The solve ends with no export when no document is connected or when the input cannot
            // be converted to an AiDoc.
            IGH_Goo docGoo = null; if (!DA.GetData(0, ref docGoo)) return;

            AiDoc doc = null; if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            // Empty directory and file name reach ExportSVG unchanged. Unlike the save-as
            // component, this one derives no default directory and no time-based file name.
            string directory = string.Empty; DA.GetData(1, ref directory);
            string fileName = string.Empty; DA.GetData(2, ref fileName);

            // Unlike the other exports, the digit count is not clamped to the 1 to 7 range its
            // description gives; any integer reaches ExportSVG.
            var digits = 4; DA.GetData(3, ref digits);

            // The embed flag goes to ExportSVG as its fourth argument and follows the Embed Raster
            // input.
            var embed = true; DA.GetData(4, ref embed);

            // When true, one file is written per artboard rather than a single file.
            var multiple = true; DA.GetData(5, ref multiple);

            // The initial true is overwritten whenever GetData succeeds, so it never causes a
            // write on its own.
            var save = true;
            // Writes the SVG only when Save supplies data and is true.
            if (DA.GetData(6, ref save))
                if (save)
                    doc.ExportSVG(
                        directory, 
                        fileName,
                        digits,
                        embed,
                        multiple);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_SVG_01;
            }
        }

        /// <summary>
        /// Grasshopper identifies the component by this fixed GUID in saved definitions, so
        /// changing it would stop existing files from finding it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("230feac7-c6d1-4a81-9ac2-9118ba356683");
            }
        }
    }
}
