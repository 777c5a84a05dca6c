/*
 * Wraps a late-bound Illustrator pattern COM object so it can be used as a path fill. ApplyToPath
 * builds a PatternColor around the pattern and assigns it as the fill of point or curve paths, or
 * of every sub-path of a compound path.
 */
namespace CORE.Toolkit.Adobe.Ai {
  public class AiPattern {
    private dynamic comObj = null;
    private string name = "Illustrator Pattern";

    public AiPattern() {}

    public AiPattern(AiPattern patternObject) {
      // Both wrappers then refer to the same COM object.
      this.comObj = patternObject.comObj;
      this.name = patternObject.name;
    }

    public virtual object ComObj {
      get {
        return comObj;
      }
      set {
        comObj = value;
        // The name is cached here and used by ToString.
        name = comObj.Name;
      }
    }

    public void ApplyToPath(AiPath path) {
      // A new PatternColor is created on every call, through the Illustrator COM ProgID.
      dynamic patternColor = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.PatternColor");
      patternColor.Pattern = comObj;
      // Path types not handled below are left unchanged.
      switch (path.PathType) {
        case AiPath.PathTypes.Point: {
          AiPathPoint p = (AiPathPoint)path;
          p.ComObj.FillColor = patternColor;
          break;
        }
        case AiPath.PathTypes.Curve: {
          AiPathCurve p = (AiPathCurve)path;
          p.ComObj.FillColor = patternColor;
          break;
        }
        case AiPath.PathTypes.Compound: {
          AiPathCompound p = (AiPathCompound)path;
          // The same PatternColor instance is shared by every member path.
          foreach (dynamic sub in p.ComObj.PathItems) sub.FillColor = patternColor;
          break;
        }
      }
    }

    public override string ToString() {
      return "Ai Pattern | " + name;
    }
  }
}
