using static CORE.Toolkit.Adobe.Ai.Illustrator;
using System;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public void ExportAutoCad(string path, string name, bool outline, AiDoc.Units units)
        {
            var filePath = FullFilePath(path, name);
            // The options object is created by ProgID and bound dynamically, so property names are
            // resolved only at run time.
            dynamic ac = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsAutoCAD");
            ac.ConvertTextToOutlines = outline;
            ac.ExportFileFormat = AutoCADExportFileFormat.DXF;
            ac.ExportOption = AutoCADExportOption.MaximumEditability;
            ac.RasterFormat = AutoCADRasterFormat.RasterPNG;
            // This cast relies on AiDoc.Units values lining up numerically with AutoCADUnit.
            ac.Unit = (AutoCADUnit)units;
            comObj.Export(filePath, ExportType.AutoCAD, ac);
        }

        public void ExportSVG(string path, string name, int precision, bool embedRaster, bool saveMultipleArtboards, string[] artboards = null)
        {
            var filePath = FullFilePath(path, name);
            // Precision is clamped to the range 1 to 7, so 0 becomes 1 and 9 becomes 7.
            if (precision<1)  precision = 1;
            if (precision >7)  precision = 7;

            dynamic svg = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsSVG");
            svg.CoordinatePrecision = precision;
            svg.EmbedRasterImages = embedRaster;
            svg.SaveMultipleArtboards = saveMultipleArtboards;
            // Artboard entries are joined with commas, so {"1","3"} becomes "1,3". When null, the
            // range is left unset.
            if (artboards!=null) svg.ArtboardRange = string.Join(",",artboards);
            comObj.Export(filePath, ExportType.SVG, svg);
        }

        public object FindArtboard(string name)
        {
            object foundAb = null;
            for (int i = 0; i < comObj.Artboards.Count; i++)
            {
                // Illustrator collections are 1-based, so the loop index is shifted by one. The
                // first artboard whose name matches wins, and null is returned when none does.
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
