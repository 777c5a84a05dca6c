/*
 * Reads the document's COM symbol collection to list symbol names, look up one symbol by name or
 * wrap every symbol in an AiSymbol, and also reports the brush count.
 */
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public List<string> GetSymbolNames()
        {
            List<string> symbolNames = new List<string>();
            for (int i = 0; i < comObj.Symbols.Count; i++)
            {
                // The COM collection is indexed from 1, so loop index 0 reads item 1 and the last
                // pass reads item Count.
                symbolNames.Add(comObj.Symbols[i + 1].Name);
            }

            return symbolNames;
        }

        public AiSymbol GetSymbolByName(string name)
        {
            var symbolComObj = comObj.Symbols.GetByName(name);

            AiSymbol symbol = null;
            // When GetByName yields null, the method returns null rather than an empty wrapper.
            if (symbolComObj != null)
            {
                symbol = new AiSymbol();
                symbol.ComObj = symbolComObj;
            }

            return symbol;
        }

        public List<AiSymbol> GetSymbols()
        {
            List<AiSymbol> symbols = new List<AiSymbol>();

            for (int i = 0; i < comObj.Symbols.Count; i++)
            {
                AiSymbol symbol = new AiSymbol();
                symbol.ComObj = comObj.Symbols[i + 1];

                symbols.Add(symbol);
            }

            return symbols;
        }

        public int GetBrushCount()
        {
            return comObj.Brushes.Count;
        }

    }
}
