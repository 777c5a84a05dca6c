/*
 * Wraps an Illustrator swatch COM object, exposing its name and its color converted by
 * Illustrator.GetAiRGBColor, and applying that color as a path fill. The name is cached when
 * ComObj is set. ApplyToPath branches on path type the same way the pattern wrapper does.
 */
using System.Drawing;


namespace CORE.Toolkit.Adobe.Ai {
  public class AiSwatch {
    private dynamic comObj = null;
    private string name = "Illustrator Swatch";

    public AiSwatch() {}

    public AiSwatch(AiSwatch swatchObject) {
      this.comObj = swatchObject.comObj;
      this.name = swatchObject.name;
    }

    public virtual object ComObj {
      get {
        return comObj;
      }
      set {
        comObj = value;
        name = comObj.Name;
      }
    }

    public virtual string Name {
      get {
        // Reads the live name once bound, so renames made in Illustrator are seen; the cached
        // default is returned only while unbound.
        return comObj == null ? name : comObj.Name;
      }
      set {
        // Writes only to the COM object and does not update the cached name that ToString uses.
        comObj.Name = value;
      }
    }

    public virtual Color Color {
      get {
        return Illustrator.GetAiRGBColor(comObj.Color);
      }
    }

    public void ApplyToPath(AiPath path) {
      switch (path.PathType) {
        case AiPath.PathTypes.Point: {
          AiPathPoint p = (AiPathPoint)path;
          // The swatch's own color object is assigned directly.
          p.ComObj.FillColor = comObj.Color;
          break;
        }
        case AiPath.PathTypes.Curve: {
          AiPathCurve p = (AiPathCurve)path;
          p.ComObj.FillColor = comObj.Color;
          break;
        }
        case AiPath.PathTypes.Compound: {
          AiPathCompound p = (AiPathCompound)path;
          // Each item of the compound path is filled separately.
          foreach (dynamic sub in p.ComObj.PathItems) sub.FillColor = comObj.Color;
          break;
        }
      }
    }

    public override string ToString() {
      return "Ai Swatch | " + name;
    }
  }
}
