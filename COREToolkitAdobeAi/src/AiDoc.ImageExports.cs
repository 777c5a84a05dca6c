/*
 * Exports the Illustrator document to PNG, JPEG, TIFF or GIF through its COM object. Each export
 * method builds the target path with FullFilePath, which falls back to NameWithoutExtension when
 * the name is empty. It then creates an Illustrator export-options object by ProgID, fills it from
 * the arguments and passes it to comObj.Export. Numeric arguments are clamped to fixed ranges
 * first, and a matte colour counts as set whenever its alpha is non-zero.
 */
using System;
using System.Drawing;
using System.Linq;
namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        string NameWithoutExtension()
        {
            var str = Name;
            // Only the part after the last dot is dropped, so "logo.v2.ai" becomes "logo.v2",
            // while a name with no dot is returned unchanged.
            var parts = str.Split(new char[1] { '.' });
            if (parts.Count() > 1)
                parts = parts.Take(parts.Count() - 1).ToArray();
            str = string.Join(".", parts);
            return str;
        }
        /// <summary>
        /// An empty name falls back to the document name without its last extension; no extension
        /// is added here, so the exported file name carries only what the caller passed or what
        /// NameWithoutExtension returns.
        /// </summary>
        string FullFilePath(string path, string name)
        {
            var fileName = name;
            if (name == string.Empty)
                fileName = NameWithoutExtension();

            return path + "\\" + fileName;
        }


        public void ExportPNG(string path, string name, Color matte, bool clip = true)
        {
            var fullPath = FullFilePath(path,name);
            // A colour with alpha 0, such as default(Color), means no matte, so the PNG keeps
            // transparency instead.
            var isMatte = matte.A != 0;

            // The options object is late-bound through dynamic, so its property names are resolved
            // only at run time by the COM server.
            dynamic exportPNG = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsPNG24");
            exportPNG.AntiAliasing = true;
            exportPNG.ArtBoardClipping = clip;
            exportPNG.Transparency = !isMatte;
            exportPNG.Matte = isMatte;
            if(isMatte)
                exportPNG.MatteColor = ToIllustrator.ToIllRGB(matte);

            comObj.Export(fullPath, Illustrator.ExportType.PNG24, exportPNG);
        }


        public void ExportJPEG(string path, string name, int quality, Color matte, bool clip = true)
        {
            var fullPath = FullFilePath(path, name);
            var isMatte = matte.A != 0;

            // Quality is clamped to 0..100, so 150 is sent as 100 and -5 as 0.
            if (quality < 0) quality = 0;
            if(quality > 100) quality = 100;

            dynamic exportJPEG = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsJPEG");
            exportJPEG.AntiAliasing = true;
            exportJPEG.ArtBoardClipping = clip;
            exportJPEG.Matte = isMatte;
            if(isMatte)
                exportJPEG.MatteColor = ToIllustrator.ToIllRGB(matte);
            exportJPEG.BlurAmount = 0d;
            exportJPEG.QualitySetting = quality;

            comObj.Export(fullPath, Illustrator.ExportType.JPEG, exportJPEG);
        }
        

        public void ExportTIFF(string path, string name, int resolution, bool saveMultipleArtboards, string[] artboards = null)
        {
            var fullPath = FullFilePath(path, name);

            // Resolution is clamped to 72..2400, so 50 is sent as 72.
            if (resolution < 72) resolution = 72;
            if (resolution > 2400) resolution = 2400;

            dynamic exportTiff = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsTIFF");
            exportTiff.AntiAliasing = Illustrator.AntiAliasingMethod.ArtOptimized;
            exportTiff.Resolution = resolution;
            exportTiff.SaveMultipleArtboards = saveMultipleArtboards;
            // Artboard names are joined with commas, so {"1","3"} becomes "1,3"; a null array
            // leaves the range unset.
            if (artboards != null)
                exportTiff.ArtboardRange = string.Join(",", artboards);

            comObj.Export(fullPath, Illustrator.ExportType.TIFF, exportTiff);
        }


        public void ExportGIF(string path, string name, Color matte, int colorCount)
        {
            var fullPath = FullFilePath(path, name);
            var isMatte = matte.A != 0;

            // The palette size is clamped to 2..256, so 1 becomes 2 and 300 becomes 256.
            if (colorCount < 2) colorCount = 2;
            if (colorCount > 256) colorCount = 256;

            dynamic exportGif = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.ExportOptionsGIF");
            exportGif.AntiAliasing = true;
            exportGif.Matte = isMatte;
            if(isMatte)
                exportGif.MatteColor = ToIllustrator.ToIllRGB(matte);
            exportGif.ColorCount = colorCount;
            comObj.Export(fullPath, Illustrator.ExportType.GIF, exportGif);
        }
    }
}
