/*
 * Wraps the document's swatch and pattern collections from its COM object in managed lists. Each
 * method loops from 0 to the collection's Count and adds 1 to the counter, so it reads items 1
 * through Count. GetSwatches and GetPatterns wrap each item's COM object, while GetPatternNames
 * copies only the names.
 */
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;


namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        /// <summary>
        /// Gets the swatches of the document
        /// </summary>
        public List<AiSwatch> GetSwatches()
        {
            List<AiSwatch> swatches = new List<AiSwatch>();
            for (int i = 0; i < this.comObj.Swatches.Count; i++)
            {
                AiSwatch swatch = new AiSwatch();
                // For a document with three swatches, i runs 0, 1, 2, which reads items 1, 2 and
                // 3.
                swatch.ComObj = this.comObj.Swatches[i + 1];
                swatches.Add(swatch);
            }
            return swatches;
        }

        public int GetPatternCount()
        {
            return this.comObj.Patterns.Count;
        }

        public List<string> GetPatternNames()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < this.comObj.Patterns.Count; i++)
            {
                // Only the name is read here, so no AiPattern wrapper is created.
                names.Add(this.comObj.Patterns[i + 1].Name);
            }
            return names;
        }

        public List<AiPattern> GetPatterns()
        {
            List<AiPattern> patterns = new List<AiPattern>();
            for (int i = 0; i < this.comObj.Patterns.Count; i++)
            {
                AiPattern pattern = new AiPattern();
                // Each wrapper holds the same COM item the collection returns, indexed as in
                // GetSwatches.
                pattern.ComObj = this.comObj.Patterns[i + 1];
                patterns.Add(pattern);
            }
            return patterns;
        }
    }
}
