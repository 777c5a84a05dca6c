// Stand-in for Adobe Illustrator's automation objects: colours, swatches, gradients, patterns, brushes,
// graphic styles, symbols and fonts, with the defaults a new document has.
using System.Linq;
using System.Runtime.InteropServices;

namespace Illustrator
{
    [ProgId("Illustrator.RGBColor")]
    public class RGBColor : Item
    {
        public double Red { get; set; }
        public double Green { get; set; }
        public double Blue { get; set; }

        public override string ToString() => "RGB(" + Red + "," + Green + "," + Blue + ")";
    }

    public class CMYKColor : Item
    {
        public double Cyan { get; set; }
        public double Magenta { get; set; }
        public double Yellow { get; set; }
        public double Black { get; set; }

        public override string ToString() => "CMYK(" + Cyan + "," + Magenta + "," + Yellow + "," + Black + ")";
    }

    public class NoColor : Item
    {
        public override string ToString() => "none";
    }

    [ProgId("Illustrator.GradientColor")]
    public class GradientColor : Item
    {
        public object Gradient { get; set; }

        public override string ToString() => "gradient '" + (Gradient as Gradient)?.Name + "'";
    }

    [ProgId("Illustrator.PatternColor")]
    public class PatternColor : Item
    {
        public object Pattern { get; set; }

        public override string ToString() => "pattern '" + (Pattern as Pattern)?.Name + "'";
    }

    public class Swatch : NamedItem
    {
        public object Color { get; set; }
    }

    public class GradientStop : Item
    {
        public object Color { get; set; }
        /// <summary>0 to 100 along the gradient.</summary>
        public double RampPoint { get; set; }
    }

    public class Gradient : NamedItem
    {
        object type = 1;

        /// <summary>Linear 1, radial 2.</summary>
        public object Type { get => type; set => type = System.Convert.ToInt32(value); }
        public Collection<GradientStop> GradientStops { get; } = new Collection<GradientStop>();
    }

    public class Pattern : NamedItem { }

    public class Symbol : NamedItem
    {
        internal double Width, Height;
    }

    public class TextFont : NamedItem
    {
        internal string Family;
    }

    /// <summary>A brush strokes the path it is applied to.</summary>
    public class Brush : NamedItem
    {
        public void ApplyTo(object artItem)
        {
            foreach (var path in Styles.Paths(artItem)) { path.Stroked = true; path.Brush = this; }
        }
    }

    /// <summary>A graphic style sets the fill and stroke of the paths it is applied to.</summary>
    public class GraphicStyle : NamedItem
    {
        internal RGBColor Fill, Stroke;
        internal double Width;

        public void ApplyTo(object artItem)
        {
            foreach (var path in Styles.Paths(artItem))
            {
                path.Filled = Fill != null;
                path.Stroked = Stroke != null;
                if (Fill != null) path.FillColor = Fill;
                if (Stroke != null) { path.StrokeColor = Stroke; path.StrokeWidth = Width; }
            }
        }
    }

    internal static class Styles
    {
        internal static PathItem[] Paths(object item) =>
            item is CompoundPathItem compound ? compound.PathItems.List.ToArray() : new[] { (PathItem)item };

        static RGBColor Rgb(double r, double g, double b) => new RGBColor { Red = r, Green = g, Blue = b };

        /// <summary>The swatch colour of a CMYK document: the inks giving that RGB colour.</summary>
        static CMYKColor Cmyk(double r, double g, double b)
        {
            double k = 1 - System.Math.Max(r, System.Math.Max(g, b)) / 255;
            double ink(double v) => k == 1 ? 0 : 100 * (1 - v / 255 - k) / (1 - k);
            return new CMYKColor { Cyan = ink(r), Magenta = ink(g), Yellow = ink(b), Black = 100 * k };
        }

        static Gradient Ramp(string name, int type, RGBColor from, RGBColor to)
        {
            var gradient = new Gradient { Name = name, Type = type };
            gradient.GradientStops.Append(new GradientStop { Color = from, RampPoint = 0 });
            gradient.GradientStops.Append(new GradientStop { Color = to, RampPoint = 100 });
            return gradient;
        }

        internal static Collection<TextFont> Fonts()
        {
            var fonts = new Collection<TextFont>();
            fonts.Append(new TextFont { Name = "MyriadPro-Regular", Family = "Myriad Pro" });
            fonts.Append(new TextFont { Name = "ArialMT", Family = "Arial" });
            fonts.Append(new TextFont { Name = "TimesNewRomanPSMT", Family = "Times New Roman" });
            return fonts;
        }

        /// <summary>What a new document offers before the user adds anything.</summary>
        internal static void AddDefaults(Document doc)
        {
            bool cmyk = System.Convert.ToInt32(doc.DocumentColorSpace) == 2;
            doc.Swatches.Append(new Swatch { Name = "[None]", Color = new NoColor() });
            foreach (var (name, r, g, b) in new[] { ("White", 255, 255, 255), ("Black", 0, 0, 0), ("RGB Red", 255, 0, 0),
                ("RGB Yellow", 255, 255, 0), ("RGB Green", 0, 255, 0), ("RGB Cyan", 0, 255, 255), ("RGB Blue", 0, 0, 255), ("RGB Magenta", 255, 0, 255) })
                doc.Swatches.Append(new Swatch { Name = cmyk ? name.Replace("RGB", "CMYK") : name, Color = cmyk ? (object)Cmyk(r, g, b) : Rgb(r, g, b) });
            doc.Gradients.Append(Ramp("White, Black", 1, Rgb(255, 255, 255), Rgb(0, 0, 0)));
            doc.Gradients.Append(Ramp("Orange, Yellow", 1, Rgb(247, 147, 30), Rgb(255, 255, 0)));
            doc.Gradients.Append(Ramp("White, Black Radial", 2, Rgb(255, 255, 255), Rgb(0, 0, 0)));
            foreach (var name in new[] { "Dots", "Stripes", "Grid" }) doc.Patterns.Append(new Pattern { Name = name });
            foreach (var name in new[] { "5 pt. Round", "Charcoal - Feather", "Arrow 1.01" }) doc.Brushes.Append(new Brush { Name = name });
            doc.GraphicStyles.Append(new GraphicStyle { Name = "[Default]", Fill = Rgb(255, 255, 255), Stroke = Rgb(0, 0, 0), Width = 1 });
            doc.GraphicStyles.Append(new GraphicStyle { Name = "Blue Outline", Stroke = Rgb(0, 0, 255), Width = 3 });
            foreach (var (name, size) in new[] { ("Star", 20.0), ("Arrow", 30.0), ("Dot", 10.0) })
                doc.Symbols.Append(new Symbol { Name = name, Width = size, Height = size });
        }
    }
}
