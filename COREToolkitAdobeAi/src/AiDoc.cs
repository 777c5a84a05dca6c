using System;


using Rhino;
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        #region fields

        /// <summary>
        /// Stays null after the parameterless constructor, so any member that reaches the COM
        /// document fails until ComObj is assigned.
        /// </summary>
        private dynamic comObj = null;
        private string name = "Illustrator Doc";

        #endregion

        #region initializer

        // constructor - generates empty Ai Document
        public AiDoc()
        {
        }

        // constructor - copies an existing Ai doc
        public AiDoc (AiDoc IllustratorDoc)
        {
            // The copy shares the same COM document with the source, so closing or saving through
            // either one affects both.
            comObj = IllustratorDoc.ComObj;
            name = IllustratorDoc.Name;
        }

        // constructor - captures the active document
        public AiDoc (AiApp IllustratorApp)
        {
            // try to open active document
            try
            {
                // Reading ActiveDocument throws when no document is open, which sends control to
                // the catch that adds a new document.
                comObj = IllustratorApp.ComObj.ActiveDocument;
            }
            catch
            {
                // if no document was created, create one
                comObj = IllustratorApp.ComObj.Documents.Add(Illustrator.DocumentColorSpace.RGB);
            }

            name = comObj.Name;
        }

        // constructor - creates new Ai Document
        public AiDoc (AiApp IllustratorApp, string name)
        {
            // try to open document with specified name
            try
            {
                // FindDocument can return null without throwing, so the null check is needed
                // before falling back to a preset-built document.
                comObj = IllustratorApp.FindDocument(name);
                if(comObj == null)
                {
                    // create new Ai Document
                    dynamic docPreset = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.DocumentPreset");

                    docPreset.DocumentTitle = name;
                    docPreset.DocumentColorSpace = Illustrator.DocumentColorSpace.RGB;

                    // Any failure while finding or creating the preset document ends up in the
                    // catch, which adds a plain document, so the requested title may not be kept.
                    comObj = IllustratorApp.ComObj.Documents.AddDocument("Preset", docPreset);
                }
            }
            catch
            {
                // create new Ai Document
                comObj = IllustratorApp.ComObj.Documents.Add(Illustrator.DocumentColorSpace.RGB);
            }

            // Reads the name back from Illustrator, since it can differ from the requested name
            // when the fallback document was created.
            this.name = comObj.Name;
        }

        #endregion

        #region properties

        // get/set a document's Ai object
        public virtual dynamic ComObj
        {
            get
            {
                return comObj;
            }
            set
            {
                comObj = value;
                // The setter refreshes the cached name, so assigning null throws here and leaves
                // comObj already null.
                name = comObj.Name;
            }

        }

        // get a document's name
        public virtual string Name
        {
            get { return name; }
        }

        // get the document boundaries
        public virtual Rectangle3d Boundary
        {
            get { return GetBoundary(); }
        }

        // get a document's file path
        public virtual string FilePath
        {
            get
            {
                return comObj.FullName;
            }
        }

        // get a document's color space (for output)
        public virtual string ColorSpace
        {
            get
            {
                Illustrator.DocumentColorSpace docColorSpace = (Illustrator.DocumentColorSpace)comObj.DocumentColorSpace;
                return docColorSpace.ToString();
            }
        }

        #endregion

        #region public methods

        // close a document
        public void CloseDocument(bool save)
        {
            Illustrator.SaveOptions saveOption = Illustrator.SaveOptions.DoNotSaveChanges;
            if (save) saveOption = Illustrator.SaveOptions.SaveChanges;

            comObj.Close(saveOption);
        }

        // save a document
        public void SaveAs(string path, string name, FileExtensions extension)
        {
            // create a file name
            string fileName = name;
            // Only an exact empty string falls back to NameWithoutExtension; a null name skips this branch
            // and goes into the file name as written.
            if (name == String.Empty)
            {
                fileName = NameWithoutExtension();
            }

            // The enum member's name is used as the file extension, so each member must be spelled
            // like the real extension.
            string file = path + @"\" + fileName + "." + extension.ToString();

            // save the document
            if (extension == FileExtensions.ai)
            {
                comObj.SaveAs(file);
            }
            else if (extension == FileExtensions.eps)
            {
                // create options
                dynamic epsOptions = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.EPSSaveOptions");

                epsOptions.EmbedAllFonts = true;
                epsOptions.EmbedLinkedFiles = true;

                // save
                comObj.SaveAs(file, epsOptions);
            }
            else if (extension == FileExtensions.pdf)
            {
                // create options
                dynamic pdfOptions = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.PDFSaveOptions");

                // save
                comObj.SaveAs(file, pdfOptions);
            }
        }

        #endregion
    }
}
