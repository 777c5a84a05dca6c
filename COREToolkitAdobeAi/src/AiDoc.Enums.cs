/*
 * Nested enumerations on the partial AiDoc class for measurement units and document file
 * extensions.
 */
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
  public partial class AiDoc
  {
    public enum Units
    {
      points,
      picas,
      inches,
      millimeters, 
      centimeters,
      pixels
    }

    public enum FileExtensions
    {
      ai,
      eps,
      pdf
    }
  }
}
