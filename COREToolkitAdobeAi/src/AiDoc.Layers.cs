/*
 * Reads and edits the document's layers through dynamic COM calls: lookup by name, deletion, and
 * listing as names or AiLayer wrappers. Only GetLayers descends into sublayers; the other layer
 * methods see top-level layers only.
 */
using System;
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
	public partial class AiDoc
	{
		/// <summary>
		/// Scans every top-level layer without stopping, so with duplicate names the last match is
		/// returned, and null when none matches.
		/// </summary>
		public object FindLayer(string name)
		{
			object result = null;
			foreach (dynamic item in ComObj.Layers)
			{
				if (item.Name == name)
				{
					result = item;
				}
			}
			return result;
		}

		public void ClearLayers()
		{
			int count = ComObj.Layers.Count;
			// The collection is 1-based, so deleting index 2 count-1 times leaves only the first
			// layer. For example, four layers give three deletions, and zero or one layer gives
			// none.
			for (int i = 1; i < count; i++)
			{
				dynamic layer = ComObj.Layers[2];
				layer.Delete();
			}
		}

		public List<AiLayer> GetLayers()
		{
			List<AiLayer> layers = new List<AiLayer>();
			List<AiLayer> stack = new List<AiLayer>();
			foreach (dynamic item in ComObj.Layers)
			{
				AiLayer layer = new AiLayer();
				layer.ComObj = item;
				stack.Add(layer);
			}
			// Reversed so the end of the list acts as a stack top: layers come out in document
			// order, depth-first. Sublayers are pushed in reverse too, so siblings keep their order.
			stack.Reverse();
			while (stack.Count > 0)
			{
				AiLayer current = stack[stack.Count - 1];
				if (current.ComObj.Layers.Count <= 0)
				{
					layers.Add(current);
					stack.RemoveAt(stack.Count - 1);
				}
				else
				{
					layers.Add(current);
					stack.RemoveAt(stack.Count - 1);
					int top = stack.Count;
					foreach (dynamic subItem in current.ComObj.Layers)
					{
						AiLayer subLayer = new AiLayer();
						subLayer.ComObj = subItem;
						stack.Insert(top, subLayer);
					}
				}
			}
			return layers;
		}

		public List<string> GetLayerNames()
		{
			List<string> names = new List<string>();
			foreach (dynamic item in ComObj.Layers)
			{
				names.Add(item.Name);
			}
			return names;
		}

		public int GetSymbolCount()
		{
			return comObj.Symbols.Count;
		}
	}
}
