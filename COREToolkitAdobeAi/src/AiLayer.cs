using Rhino.Geometry;
using Rhino.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using static CORE.Toolkit.Adobe.Ai.ToIllustrator;

namespace CORE.Toolkit.Adobe.Ai
{
    // https://ai-scripting.docsforadobe.dev/scripting/appendices/enumerations
    //Object properties that are marked read-only in the documentation are set at creation time.
    //Enumerated types for properties may have a value of "other", which means the value is not one of the listed values; you can never set this value.
    //https://stackoverflow.com/questions/39123831/illustrator-cc-2016-javascript-scripting-creating-new-layer-into-a-new-document

    /// <summary>
    /// Base class for Adobe Illustrator layer.
    /// </summary>
    public class AiLayer
    {
        private dynamic comObj = null;
        private string name = "Illustrator Layer";

        public enum BlendModes
        {
            Normal, Multiply, Screen, Overlay, SoftLight, HardLight, ColorDodge, ColorBurn, Darken, Lighten, Difference, Exclusion, Hue, Saturation, Color, Luminosity
        }

        /// <summary>
        /// Constructor with no parameters.
        /// </summary>
        public AiLayer()
        {
        }

        /// <summary>
        /// Primary constructor.
        /// </summary>
        /// <param name="doc"></param>
        public AiLayer(AiDoc doc)
        {
            //Check if there is an active layer and if not create a new one.
            try
            {
                // Reading the active layer throws when the document has none; the catch then adds
                // a fresh layer so comObj is never left null.
                this.comObj = doc.ComObj.ActiveLayer;
            }
            catch
            {
                //Create primary layer if none exist
                this.comObj = doc.ComObj.Layers.Add();
            }
            this.name = comObj.Name;
        }

        /// <summary>
        /// Constructor that finds the layer with the given name or creates it.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="layerName" />
        public AiLayer(AiDoc doc, string layerName)
        {
            //Check if the layer exists and if not create a new one.
            try
            {
                // Reset first so a failed lookup cannot leave a previous object behind before the
                // null check.
                comObj = null;
                comObj = doc.FindLayer(layerName);
                if (comObj == null)
                {
                    comObj = doc.ComObj.Layers.Add();
                    comObj.Name = layerName;
                }
            }
            catch
            {
                // If the lookup or the rename throws, a new layer is still added but keeps the
                // application's default name, so Name may differ from layerName.
                this.comObj = doc.ComObj.Layers.Add();
            }
            // The cached name is read back from the live layer rather than taken from layerName,
            // so it matches whichever branch ran.
            this.name = comObj.Name;
        }

        /// <summary>
        /// Assigning a new object also refreshes the cached name; the value must not be null
        /// because its Name is read at once.
        /// </summary>
        public virtual dynamic ComObj { get { return comObj; } set { comObj = value; name = comObj.Name; } }

        /// <summary>
        /// The cached name is only updated here and by ComObj, so renames made inside the
        /// application are not seen by Name or ToString.
        /// </summary>
        public virtual string Name { get { return name; } set { comObj.Name = value; name = value; } }

        public virtual bool Locked { get { return comObj.Locked; } }

        public virtual bool Visible { get { return comObj.Visible; } set { comObj.Visible = value; } }

        public virtual System.Drawing.Color LayerColor
        {
            // Colour and opacity are combined into one System.Drawing.Color, with opacity carried
            // as the alpha part.
            get { return Illustrator.GetAiGradientColor(comObj.Color, comObj.Opacity); }
            // The setter splits the colour back into an RGB colour and a separate opacity, writing
            // both properties.
            set { comObj.Color = ToIllustrator.ToIllRGB(value); comObj.Opacity = value.ToIllOpacity(); }
        }
        /// <summary>
        /// The cast relies on the enum order matching the application's blending mode numbering,
        /// with Normal as 0.
        /// </summary>
        public virtual BlendModes BlendMode { get { return (BlendModes)comObj.BlendingMode; } set { comObj.BlendingMode = value; } }

        /// <summary>
        /// This method clears any Ai text in the layer.
        /// </summary>
        public void ClearText()
        {
            comObj.TextFrames.RemoveAll();
        }

        /// <summary>
        /// This method clears any embedded objects in the layer.
        /// </summary>
        public void ClearPlacedObjects()
        {
            comObj.PlacedItems.RemoveAll();
            comObj.RasterItems.RemoveAll();
        }

        /// <summary>
        /// This method clears any symbols in the layer.
        /// </summary>
        public void ClearSymbols()
        {
            comObj.SymbolItems.RemoveAll();
        }

        /// <summary>
        /// This method clears any paths in the layer.
        /// </summary>
        public void ClearPaths()
        {
            comObj.PathItems.RemoveAll();
        }

        /// <summary>
        /// This method clears any compound paths in the layer.
        /// </summary>
        public void ClearCompoundPaths()
        {
            comObj.CompoundPathItems.RemoveAll();
        }

        /// <summary>
        /// This method clears any layers in the layer.
        /// </summary>
        public void ClearLayers()
        {
            comObj.Layers.RemoveAll();
        }

        /// <summary>
        /// This method clears any groups in the layer.
        /// </summary>
        public void ClearGroups()
        {
            comObj.GroupItems.RemoveAll();
        }

        /// <summary>
        /// This method clears any images in the layer.
        /// </summary>
        public void ClearImages()
        {
            comObj.RasterItems.RemoveAll();
        }

        /// <summary>
        /// This complex method clears any objects from the layer: note: it doesnt clear placed items
        /// </summary>
        public void ClearAll()
        {
            // Placed items and symbols are not removed by this sequence; call ClearPlacedObjects
            // or ClearSymbols for those.
            ClearPaths();
            ClearCompoundPaths();
            ClearGroups();
            ClearText();
            // This removes sublayers together with everything they contain.
            ClearLayers();
            ClearImages();

        }

        /// <summary>
        /// This method gets the number of Illustrator paths.
        /// </summary>
        /// <returns>The number of child paths.</returns>
        public int GetPathCount()
        {
            return comObj.PathItems.Count();
        }
        public int GetCompoundPathCount()
        {
            return comObj.CompoundPathItems.Count();
        }

        /// <summary>
        /// This method gets all Illustrator paths within this layer.
        /// </summary>
        /// <returns>A list of Illustrator Paths.</returns>
        public List<AiPath> GetPaths()
        {
            List<AiPath> newList = new List<AiPath>();
            foreach (dynamic item in comObj.PathItems)
            {
                // A path with exactly one point is wrapped as a point; every other count,
                // including zero, becomes a curve.
                if (item.PathPoints.Count == 1)
                {
                    AiPathPoint aipt = new AiPathPoint();
                    aipt.ComObj = item;
                    newList.Add(aipt);
                }
                else
                {
                    AiPathCurve aiCrv = new AiPathCurve();
                    aiCrv.ComObj = item;
                    newList.Add(aiCrv);
                }
            }

            // Compound paths are appended after all plain paths, so the result holds plain paths
            // first in collection order, then compound paths.
            foreach (dynamic item in comObj.CompoundPathItems)
            {
                AiPathCompound aiCrvCmpd = new AiPathCompound();
                aiCrvCmpd.ComObj = item;
                newList.Add(aiCrvCmpd);
            }
            return newList;
        }

        /// <summary>
        /// This method gets all Illustrator compound paths within this layer.
        /// </summary>
        /// <returns>A list of Illustrator Paths.</returns>
        public List<AiPath> GetCompoundPaths()
        {
            List<AiPath> newList = new List<AiPath>();
            foreach (dynamic item in comObj.CompoundPathItems)
            {
                AiPathCompound aiCrvCmpd = new AiPathCompound();
                aiCrvCmpd.ComObj = item;
                newList.Add(aiCrvCmpd);
            }
            return newList;
        }
        public List<AiText> GetTexts()
        {
            List<AiText> newList = new List<AiText>();
            for (int i = 0; i < ComObj.TextFrames.Count; i++)
            {
                // The collection is 1-based, so the loop counter runs 0..Count-1 and is shifted by
                // one on access; indexing with i directly would skip the first frame and overrun
                // at the end.
                dynamic item = ComObj.TextFrames[i + 1];//index starts with 1
                // Only kinds 0, 1 and 2 are wrapped; any other kind value is dropped from the
                // result without error, so the list can be shorter than the frame count.
                switch ((int)item.Kind)
                {
                    case (int)Illustrator.TextType.PointText:
                        AiTextPoint aitxpt = new AiTextPoint();
                        aitxpt.ComObj = item;
                        newList.Add(aitxpt);
                        break;
                    case (int)Illustrator.TextType.AreaText:
                        AiTextArea aitxar = new AiTextArea();
                        aitxar.ComObj = item;
                        newList.Add(aitxar);
                        break;
                    case (int)Illustrator.TextType.PathText:
                        AiTextCurve aitxcrv = new AiTextCurve();
                        aitxcrv.ComObj = item;
                        newList.Add(aitxcrv);
                        break;
                    default:
                        break;
                }
            }
            return newList;
        }


        public List<AiImage> GetImages()
        {
            List<AiImage> newList = new List<AiImage>();
            // Same 1-based shift as for text frames; each raster item is passed to the AiImage
            // constructor rather than set through ComObj.
            for (int i = 0; i < ComObj.RasterItems.Count; i++)
            {
                dynamic item = ComObj.RasterItems[i + 1];//index starts with 1
                AiImage aiim = new AiImage(item);
                newList.Add(aiim);
            }
            return newList;
        }

        public override string ToString()
        {
            return "Ai Layer | " + name;
        }
    }
}
