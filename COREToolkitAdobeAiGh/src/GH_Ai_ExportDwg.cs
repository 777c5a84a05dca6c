/*
 * Grasshopper component that exports an Illustrator document through AiDoc.ExportAutoCad, and its
 * description names DXF as the format. SolveInstance converts the generic input to an AiDoc, reads
 * the folder, file name, text-outlining flag and units, and exports only when Save reads true. It
 * registers no outputs, so its only effect is the file written by the export.
 */
using System;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_ExportDwg : GH_Component
    {
        public GH_Ai_ExportDwg() : base("Export DXF ", "Export DXF", 
            "Export an Illustrator Document to a DXF file", 
            Constants.LongName, Constants.Exports ){}

        public override GH_Exposure Exposure
        {
            get
            {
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

            // Folder and name default to empty strings, so an empty string is passed to
            // ExportAutoCad when nothing is connected.
            pManager.AddTextParameter(Constants.Directory.Name, Constants.Directory.NickName,
                Constants.Directory.Input, GH_ParamAccess.item, string.Empty);
            pManager[1].Optional = true;

            pManager.AddTextParameter(Constants.FileName.Name, Constants.FileName.NickName, 
                Constants.FileName.Input, GH_ParamAccess.item, string.Empty);
            pManager[2].Optional = true;

            pManager.AddBooleanParameter("Outline Text", "O", "If true, the text will " +
                "be converted to outline paths", GH_ParamAccess.item, false);
            pManager[3].Optional = true;

            pManager.AddIntegerParameter("Units", "U", "The file units", GH_ParamAccess.item, (int)AiDoc.Units.millimeters);
            pManager[4].Optional = true;

            // Input 4 was created by AddIntegerParameter, so it is a Param_Integer and can carry
            // the unit names shown in its value menu.
            var unitsParam = (Param_Integer)pManager[4];

            unitsParam.AddNamedValue("points", (int)AiDoc.Units.points);
            unitsParam.AddNamedValue("picas", (int)AiDoc.Units.picas);
            unitsParam.AddNamedValue("inches", (int)AiDoc.Units.inches);
            unitsParam.AddNamedValue("millimeters", (int)AiDoc.Units.millimeters);
            unitsParam.AddNamedValue("centimeters", (int)AiDoc.Units.centimeters);
            unitsParam.AddNamedValue("pixels", (int)AiDoc.Units.pixels);
            

            // Save defaults to false, so the export runs only after the user switches it to true.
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
            bool textOutline = false; DA.GetData(3, ref textOutline);
            // The integer is cast to AiDoc.Units as given; picking from the menu supplies one of
            // the six listed unit values.
            int units = (int)AiDoc.Units.millimeters; DA.GetData(4, ref units);

            var save = true;
            // The export happens only when Save is present and true; the starting value true is
            // replaced by whatever GetData reads.
            if (DA.GetData(5, ref save))
                if (save)
                    doc.ExportAutoCad(directory, fileName, textOutline, (AiDoc.Units)units);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Export_DXF_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("2c11c50a-4028-4a8a-808d-547aea06917c");
            }
        }
    }
}
