using System;
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
	public partial class AiDoc
	{
		public object FindLayer(string name)
		{
			object result = null;
			foreach (dynamic item in ((dynamic)ComObj).Layers)
			{
				// No break, so duplicate names return the last match; null when none match.
				if (item.Name == name)
				{
					result = item;
				}
			}
			return result;
		}

		public void ClearLayers()
		{
			int num = ((dynamic)ComObj).Layers.Count;
			for (int i = 1; i < num; i++)
			{
				// Index 2 is reused on every pass because Illustrator collections are 1-based and
				// shift down after each delete; the loop runs Count - 1 times, leaving only the
				// first layer.
				dynamic val = ((dynamic)ComObj).Layers[2];
				val.Delete();
			}
		}

		public List<AiLayer> GetLayers()
		{
			List<AiLayer> list = new List<AiLayer>();
			List<AiLayer> list2 = new List<AiLayer>();
			foreach (dynamic item in ((dynamic)ComObj).Layers)
			{
				AiLayer aiLayer = new AiLayer();
				aiLayer.ComObj = item;
				list2.Add(aiLayer);
			}
			// Reversed so the end of the list acts as a stack top: layers come out in document
			// order, depth-first. Sublayers are pushed in reverse too, so siblings keep their order.
			list2.Reverse();
			while (list2.Count > 0)
			{
				AiLayer aiLayer2 = list2[list2.Count - 1];
				if (((dynamic)aiLayer2.ComObj).Layers.Count <= 0)
				{
					list.Add(aiLayer2);
					list2.RemoveAt(list2.Count - 1);
				}
				else
				{
					list.Add(aiLayer2);
					list2.RemoveAt(list2.Count - 1);
					int top = list2.Count;
					foreach (dynamic item2 in ((dynamic)aiLayer2.ComObj).Layers)
					{
						AiLayer aiLayer3 = new AiLayer();
						aiLayer3.ComObj = item2;
						list2.Insert(top, aiLayer3);
					}
				}
			}
			return list;
		}

		public List<string> GetLayerNames()
		{
			List<string> list = new List<string>();
			foreach (dynamic item in ((dynamic)ComObj).Layers)
			{
				list.Add(item.Name);
			}
			return list;
		}

		public int GetSymbolCount()
		{
			return ((dynamic)comObj).Symbols.Count;
		}
	}
}
