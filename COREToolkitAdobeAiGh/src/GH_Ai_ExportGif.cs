/*
 * Exports an Illustrator document to a GIF file from a Grasshopper component. RegisterInputParams
 * declares six inputs at indices 0 to 5, and SolveInstance reads them back by the same indices, so
 * adding or reordering an input means changing both methods. SolveInstance stops early unless
 * input 0 yields data that CastGoo.ToAiDoc turns into an AiDoc. It then gathers the directory,
 * file name, background colour and palette size and passes them to AiDoc.ExportGIF only when Save
 * is true. The component has no outputs, so the written file is its only effect.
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
    /// Component that exports an Illustrator document to a GIF with a background colour and palette
    /// size; it has no outputs.
    /// </summary>
    public class GH_Ai_ExportGif : GH_Component
    {
        /// <summary>
        /// Constants.LongName and Constants.Exports set the tab and panel this component appears
        /// under, shared with the other export components.
        /// </summary>
        public GH_Ai_ExportGif() : base("Export GIF ", "Export GIF", 
            "Export an Illustrator Document to a GIF file", 
            Constants.LongName, Constants.Exports ){}

        public override GH_Exposure Exposure
        {
            get
            {
                // Primary exposure puts this export ahead of the SVG and DXF exports, which are
                // registered as secondary.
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

            pManager.AddColourParameter("Background Color", "B", "Image background color",
               GH_ParamAccess.item, System.Drawing.Color.Transparent);
            pManager[3].Optional = true;

            // The default 125 matches the initial value SolveInstance uses. The 2 to 256 range in
            // the description is enforced by SolveInstance, not by the parameter.
            pManager.AddIntegerParameter("Color Count", "C", "The number of colors in "
                + "the gif (2 - 256)",
                GH_ParamAccess.item, 125);
            pManager[4].Optional = true;

            // Save defaults to false, so a newly placed component exports nothing until the input
            // is set to true.
            pManager.AddBooleanParameter("Save", "_S", "If true, the Illustrator " +
                "Document will be saved to the file", GH_ParamAccess.item, false);
            pManager[5].Optional = true;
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

            // Directory and file name default to empty strings and reach ExportGIF unchanged,
            // because no fallback path is built here.
            string directory = string.Empty; DA.GetData(1, ref directory);
            string fileName = string.Empty; DA.GetData(2, ref fileName);

            // Transparent is the fallback when the colour input yields nothing.
            var color = Color.Transparent; DA.GetData(3, ref color);

            var colorCount = 125; DA.GetData(4, ref colorCount);
            // Clamps the palette to the 2 to 256 range given in the input description, so 1
            // becomes 2 and 300 becomes 256.
            if (colorCount < 2) colorCount = 2;
            if (colorCount > 256) colorCount = 256;

            var save = true;
            // Export happens only when Save has data and is true, so the default false never
            // writes a file.
            if (DA.GetData(5, ref save))
                if (save)
                    doc.ExportGIF(directory, fileName, color, colorCount);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_GIF_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies the component by this fixed GUID in saved definitions, so
                // changing it would stop existing files from finding it.
                return new Guid("f6247baf-7367-4a32-821e-b30cae8d711b");
            }
        }
    }
}
