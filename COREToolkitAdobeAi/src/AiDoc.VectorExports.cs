/*
 * Exports the open Illustrator document through late-bound COM automation, and looks up artboards
 * by name. Each export method resolves the target path, creates an Illustrator export-options
 * object, fills it from the arguments and passes it to the document's Export call.
 */
using static CORE.Toolkit.Adobe.Ai.Illustrator;
using System;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public void ExportAutoCad(string path, string name, bool outline, AiDoc.Units units)
        {
            var filePath = FullFilePath(path, name);
            dynamic exportAutoCad = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsAutoCAD");
            exportAutoCad.ConvertTextToOutlines = outline;
            exportAutoCad.ExportFileFormat = AutoCADExportFileFormat.DXF;
            exportAutoCad.ExportOption = AutoCADExportOption.MaximumEditability;
            exportAutoCad.RasterFormat = AutoCADRasterFormat.RasterPNG;
            // The cast keeps the numeric value, so AiDoc.Units values must line up with
            // AutoCADUnit values.
            exportAutoCad.Unit = (AutoCADUnit)units;
            comObj.Export(filePath, ExportType.AutoCAD, exportAutoCad);
        }

        public void ExportSVG(string path, string name, int precision, bool embedRaster, bool saveMultipleArtboards, string[] artboards = null)
        {
            var filePath = FullFilePath(path, name);
            // Clamps precision to the range 1 to 7, so 0 becomes 1 and 9 becomes 7.
            if (precision<1)  precision = 1;
            if (precision >7)  precision = 7;

            dynamic exportSVG = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsSVG");
            exportSVG.CoordinatePrecision = precision;
            exportSVG.EmbedRasterImages = embedRaster;
            exportSVG.SaveMultipleArtboards = saveMultipleArtboards;
            // Names are joined into one comma-separated range, so {"1","3"} becomes "1,3". When
            // the array is null, ArtboardRange is left unset.
            if (artboards!=null) exportSVG.ArtboardRange = string.Join(",",artboards);
            comObj.Export(filePath, ExportType.SVG, exportSVG);
        }

        public object FindArtboard(string name)
        {
            object foundAb = null;
            // The Artboards collection is indexed from 1, so loop index i reads item i + 1. The
            // first match wins, and null is returned when no name matches.
            for (int i = 0; i < comObj.Artboards.Count; i++)
            {
                if (ComObj.Artboards[i + 1].Name == name)
                {
                    foundAb = ComObj.Artboards[i + 1];
                    break;
                }
            }
            return foundAb;
        }
    }
}
