/*
 * Wraps the document's graphic-style and gradient collections, returning either wrapper objects
 * holding each collection item or plain gradient names.
 */
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public List<AiGraphic> GetGraphics()
        {
            List<AiGraphic> graphics = new List<AiGraphic>();
            
            // Indexes here are 1-based, so i runs from 1 to Count inclusive: with a Count of 3,
            // items 1, 2 and 3 are read.
            for (int i = 1; i < comObj.GraphicStyles.Count + 1; i++)
            {
                AiGraphic graphic = new AiGraphic();
                
                graphic.ComObj = comObj.GraphicStyles[i];
                
                graphics.Add(graphic);
            }
            
            return graphics;
        }

        public int GetGradientCount()
        {
            return comObj.Gradients.Count;
        }

        public List<string> GetGradientNames()
        {
            List<string> names = new List<string>();

            for (int i = 1; i < comObj.Gradients.Count + 1; i++)
            {
                // The name is dynamic, so adding it to the string list is bound at run time and
                // fails there if the value is not a string.
                dynamic name = comObj.Gradients[i].Name;

                names.Add(name);
            }
            
            return names;
        }

        public List<AiGradient> GetGradients()
        {
            List<AiGradient> gradients = new List<AiGradient>();

            // Same 1-based walk as GetGraphics; each wrapper gets only its ComObj set.
            for (int i = 1; i < comObj.Gradients.Count + 1; i++)
            {
                AiGradient gradient = new AiGradient();
                
                gradient.ComObj = comObj.Gradients[i];
                
                gradients.Add(gradient);
            }

            return gradients;
        }
    }
}
