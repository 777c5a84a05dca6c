/*
 * Collects raster images and graphic style names from the wrapped document's COM object, wrapping
 * each raster item in an AiImage. Images come either from all raster items or from the current
 * selection filtered by type name.
 */
using System;
using System.Collections.Generic;

using Rhino;
using Rhino.Geometry;


namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        public List<AiImage> GetImages()
        {
            List<AiImage> images = new List<AiImage>();

            for(int i = 0; i < ComObj.RasterItems.Count; i++)
            {
                // The COM collection is one-based, so i = 0 reads item 1 and the last pass reads
                // item Count.
                dynamic raster = ComObj.RasterItems[i + 1];

                AiImage img = new AiImage(raster);

                images.Add(img);
            }

            return images;
        }


        public List<AiImage> GetSelectedImages()
        {
            List<AiImage> imgs = new List<AiImage>();

            object[] objs = (object[])ComObj.Selection;

            foreach (dynamic obj in objs)
            {
                string type = obj.Typename;

                // Only RasterItem entries are wrapped; other selected kinds are skipped.
                if(type == "RasterItem")
                {
                    AiImage img = new AiImage(obj);

                    imgs.Add(img);
                }
            }

            return imgs;
        }



        public int GetGraphicCount()
        {
            return comObj.GraphicStyles.Count;
        }


        public List<string> GetGraphicNames()
        {
            List<string> names = new List<string>();

            // Runs from 1 through Count because the style collection is one-based.
            for (int i = 1; i <= comObj.GraphicStyles.Count; i++)
            {
                names.Add(comObj.GraphicStyles[i].Name);
            }

            return names;
        }
    }
}
