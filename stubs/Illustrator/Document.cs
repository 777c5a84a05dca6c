// Stand-in for Adobe Illustrator's automation objects: documents, their artboards, saving and exporting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Illustrator
{
    public class Documents : Collection<Document>
    {
        int untitled;
        Document active;

        internal Documents() { Create = space => Activate(new Document("Untitled-" + ++untitled, space)); }

        /// <summary>A document from a preset is named after its DocumentTitle.</summary>
        public Document AddDocument(string startupPreset, object presetSettings = null)
        {
            var preset = presetSettings as DocumentPreset;
            string title = string.IsNullOrEmpty(preset?.DocumentTitle) ? "Untitled-" + ++untitled : preset.DocumentTitle;
            return Append(Activate(new Document(title, preset?.DocumentColorSpace)));
        }

        internal Document Activate(Document document) => active = document;

        internal Document Active =>
            List.Contains(active) ? active : (active = List.LastOrDefault()) ?? throw new InvalidOperationException("There is no document.");
    }

    public class Artboards : Collection<Artboard>
    {
        int made;

        internal Artboards() { Create = rect => new Artboard { Name = "Artboard " + ++made, ArtboardRect = rect }; }

        /// <summary>0-based; the first artboard stays active.</summary>
        public int GetActiveArtboardIndex() => 0;
    }

    public class Artboard : NamedItem
    {
        object rect;

        /// <summary>[left, top, right, bottom].</summary>
        public object ArtboardRect { get => rect; set => rect = Values.Doubles(value); }
    }

    public class Document : NamedItem
    {
        int layers;
        Layer active;
        string fullName;

        internal Document(string name, object colorSpace, string file = null)
        {
            Name = name;
            fullName = file;
            DocumentColorSpace = Convert.ToInt32(colorSpace ?? 1);
            Layers = new Collection<Layer>(_ => NewLayer(this));
            Layers.Add();
            Artboards.Add(new object[] { 0.0, Height, Width, 0.0 });
            Styles.AddDefaults(this);
        }

        internal Layer NewLayer(object parent) => active = new Layer(this, parent, "Layer " + ++layers);

        public string FullName => fullName ?? Name;
        /// <summary>RGB 1, CMYK 2.</summary>
        public object DocumentColorSpace { get; }
        public double Width => 612;
        public double Height => 792;
        public Collection<Layer> Layers { get; }
        public Artboards Artboards { get; } = new Artboards();

        /// <summary>The layer added last, while it is there, else the first; throws when there is none.</summary>
        public Layer ActiveLayer =>
            AllLayers.Contains(active) ? active : (active = Layers.List.FirstOrDefault()) ?? throw new InvalidOperationException("There is no layer.");

        public Collection<PathItem> PathItems => Gather(l => l.PathItems.List);
        public Collection<CompoundPathItem> CompoundPathItems => Gather(l => l.CompoundPathItems.List);
        public Collection<TextFrame> TextFrames => Gather(l => l.TextFrames.List);
        public Collection<RasterItem> RasterItems => Gather(l => l.RasterItems.List);
        public Collection<Symbol> Symbols { get; } = new Collection<Symbol>();
        public Collection<Swatch> Swatches { get; } = new Collection<Swatch>();
        public Collection<Gradient> Gradients { get; } = new Collection<Gradient>();
        public Collection<Pattern> Patterns { get; } = new Collection<Pattern>();
        public Collection<Brush> Brushes { get; } = new Collection<Brush>();
        public Collection<GraphicStyle> GraphicStyles { get; } = new Collection<GraphicStyle>();

        /// <summary>The items whose Selected flag is set; empty, not null, when there are none.</summary>
        public object Selection => Layers.List.SelectMany(l => l.Art).Where(i => i.Selected).Cast<object>().ToArray();

        /// <summary>SaveChanges 1, DoNotSaveChanges 2, PromptToSaveChanges 3; only 1 saves.</summary>
        public void Close(object saveOptions = null)
        {
            if (saveOptions != null && Convert.ToInt32(saveOptions) == 1) SaveAs(fullName ?? Path.GetFullPath(Name + ".ai"));
            Delete();
        }

        public void SaveAs(string file, object options = null)
        {
            Write(file, options is EPSSaveOptions ? "EPS" : options is PDFSaveOptions ? "PDF" : "Illustrator", options);
            fullName = file;
            Name = Path.GetFileName(file);
        }

        public void Export(string file, object exportType, object options = null)
        {
            var formats = new[] { "", "JPEG", "Photoshop", "SVG", "PNG8", "PNG24", "GIF", "Flash", "AutoCAD", "TIFF", "WOSVG" };
            Write(file, formats[Convert.ToInt32(exportType)], options);
        }

        IEnumerable<Layer> AllLayers => Layers.List.SelectMany(Descendants);

        static IEnumerable<Layer> Descendants(Layer layer) => new[] { layer }.Concat(layer.Layers.List.SelectMany(Descendants));

        Collection<T> Gather<T>(Func<Layer, IEnumerable<T>> pick) where T : class
        {
            var all = new Collection<T>();
            all.List.AddRange(AllLayers.SelectMany(pick));
            return all;
        }

        void Write(string file, string format, object options) =>
            File.WriteAllText(file, "Adobe Illustrator stand-in file\nFormat: " + format + "\nOptions:" + (options as Options)?.Describe() +
                "\nDocument '" + Name + "'\n" + string.Join("\n", Layers.List.Select(l => l.Describe(""))) + "\n");
    }
}
