/*
 * Reads the brush and swatch collections of the wrapped COM document and returns names, wrapped
 * brushes or a count, building each list fresh on every call.
 */
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
	public partial class AiDoc
	{
		public List<string> GetBrushNames()
		{
			List<string> names = new();
			for (int i = 0; i < comObj.Brushes.Count; i++)
			{
				// The COM collection is indexed from 1, so loop index 0 reads item 1 and the last
				// index reads item Count.
				names.Add(comObj.Brushes[i + 1].Name);
			}
			return names;
		}

		public List<AiBrush> GetBrushes()
		{
			List<AiBrush> brushes = new();
			for (int i = 0; i < comObj.Brushes.Count; i++)
			{
				AiBrush brush = new();
				// Each AiBrush wraps the live COM brush instead of a copied value.
				brush.ComObj = comObj.Brushes[i + 1];
				brushes.Add(brush);
			}
			return brushes;
		}

		public int GetSwatchCount()
		{
			return comObj.Swatches.Count;
		}

		public List<string> GetSwatchNames()
		{
			List<string> names = new();
			for (int i = 0; i < comObj.Swatches.Count; i++)
			{
				names.Add(comObj.Swatches[i + 1].Name);
			}
			return names;
		}
	}
}
