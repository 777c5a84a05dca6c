/*
 * Holds the names and parameter texts shared by the components. LongName builds the Grasshopper
 * tab name from ShortName plus the major and minor parts of this assembly's version; for example,
 * version 1.6.x.x gives "CORE Adobe Toolkit v1.6". The first region holds subcategory labels, the
 * second holds Descriptors for each Illustrator object kind, and the third holds Descriptors for
 * file parameters.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class Constants
    {
        /// <summary>
        /// Major and Minor are expression-bodied, so the version is read on every access. Changing
        /// ShortName or the version renames the tab, and the category icon registration is keyed on
        /// the same string.
        /// </summary>
        public static string LongName => ShortName + " v" + Major + "." + Minor;
        public static string ShortName => "CORE Adobe Toolkit";
        private static string Minor => typeof(Constants).Assembly.GetName().Version.Minor.ToString();
        private static string Major => typeof(Constants).Assembly.GetName().Version.Major.ToString();

        #region
        /// <summary>
        /// Subcategory labels passed as the last constructor argument of components; for example,
        /// Paths groups the path components together.
        /// </summary>
        public static string App => "Application";
        public static string Artboards => "Artboards";
        public static string Documents => "Documents";
        public static string Exports => "Export";
        public static string Graphics => "Graphics";
        public static string Layers => "Layers";
        public static string Paths => "Paths";
        public static string Utilities => "Utilities";
        public static string Symbols => "Symbols";
        public static string Texts => "Texts";
        public static string Images => "Images";
        #endregion

        #region
        /// <summary>
        /// Every access builds a new Descriptor. The argument order is name, nickname, input
        /// description, single-output description, list-output description.
        /// </summary>
        public static Descriptor Application => new Descriptor("Application","App","Illustrator Application Object", "Illustrator Application Object", "Illustrator Application Objects");
        public static Descriptor Document => new Descriptor("Document","Doc","Illustrator Document Object", "Illustrator Document Object", "Illustrator Document Objects");
        public static Descriptor Artboard => new Descriptor("Artboard","Brd","Illustrator Artboard Object", "Illustrator Artboard Object", "Illustrator Artboard Objects");
        public static Descriptor Layer => new Descriptor("Layer","Lyr","Illustrator Layer Object", "Illustrator Layer Object", "Illustrator Layer Objects");
        public static Descriptor Path => new Descriptor("Path","Pth","Illustrator Path Object", "Illustrator Path Object", "Illustrator Path Objects");
        public static Descriptor Graphic => new Descriptor("Graphic","Gph","Illustrator Graphic Object", "Illustrator Graphic Object", "Illustrator Graphic Objects");
        public static Descriptor Brush => new Descriptor("Brush","Brs","Illustrator Brush Object", "Illustrator Brush Object", "Illustrator Brush Objects");
        public static Descriptor Gradient => new Descriptor("Gradient","Grd","Illustrator Gradient Object", "Illustrator Gradient Object", "Illustrator Gradient Objects");
        public static Descriptor Pattern => new Descriptor("Pattern","Pat","Illustrator Pattern Object", "Illustrator Pattern Object", "Illustrator Pattern Objects");
        public static Descriptor Swatch => new Descriptor("Swatch","Swc","Illustrator Swatch Object", "Illustrator Swatch Object", "Illustrator Swatch Objects");
        public static Descriptor Symbol => new Descriptor("Symbol","Sym","Illustrator Symbol Object", "Illustrator Symbol Object", "Illustrator Symbol Objects");
        public static Descriptor TextObj => new Descriptor("Text Object","Txt","Illustrator Text Object", "Illustrator Text Object", "Illustrator Text Objects");
        public static Descriptor Image => new Descriptor("Image","Img","Illustrator Image Object", "Illustrator Image Object", "Illustrator Image Objects");
        #endregion

        #region
        /// <summary>
        /// These texts describe fallbacks to the current Grasshopper document's directory and file
        /// name when the input is empty; this class only stores the wording and does not apply the
        /// fallbacks.
        /// </summary>
        public static Descriptor Directory => new Descriptor("Directory", "D","Path to the target directory. The file will be saved to the current Grasshopper file's directory if empty.","The path to the file's directory.", "The path to the files' directory.");
        public static Descriptor FileName => new Descriptor("File Name", "N","Name of the new file. The current Grasshopper Document's file name will be used if empty.","The name of the file.","The names of the files.");
        public static Descriptor FilePath => new Descriptor("File Path", "P","Full File Path to the Directory and Filename. The current Grasshopper Document's directory and file name will be used if empty.","The full name of the file.","The names of the files.");
        #endregion
    }
}
