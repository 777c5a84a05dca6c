/*
 * Wraps the Illustrator document's path and text objects in the toolkit's own wrapper types,
 * either for the whole document or for the current selection. Each method builds a new list, picks
 * a wrapper class by inspecting the COM item (point count for paths, Kind for text frames), sets
 * the wrapper's ComObj to that item and adds it. The document-wide path list holds all plain path
 * items first, then all compound path items; the selection lists follow the selection's order.
 * Nothing is cached, so each call reflects the document as it stands at that moment.
 */
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
    public partial class AiDoc
    {
        /// <summary>
        /// Gets a list of all paths in the document.
        /// </summary>
        /// <returns>List of paths.</returns>
        public List<AiPath> GetPaths()
        {
            List<AiPath> paths = new List<AiPath>();

            foreach (var item in ComObj.PathItems)
            {
                // Exactly one point makes a point wrapper; any other count, zero included, falls
                // to the curve wrapper.
                if (item.PathPoints.Count == 1)
                {
                    AiPathPoint point = new AiPathPoint();
                    point.ComObj = item;
                    paths.Add(point);
                }
                else
                {
                    AiPathCurve curve = new AiPathCurve();
                    curve.ComObj = item;
                    paths.Add(curve);
                }
            }

            // Compound paths are wrapped as one object each and are appended after every plain
            // path item.
            foreach (var item in comObj.CompoundPathItems)
            {
                AiPathCompound compound = new AiPathCompound();
                compound.ComObj = item;
                paths.Add(compound);
            }

            // The list is empty, not null, when the document has no paths.
            return paths;
        }

        public List<AiPath> GetSelectedPaths()
        {
            List<AiPath> paths = new List<AiPath>();

            foreach (dynamic item in ((object[])ComObj.Selection))
            {
                // Selected items are wrapped as GetPaths wraps them, told apart by their type;
                // items that are no path are skipped.
                if (item != null && item.Typename == "PathItem")
                {
                    // Uses the same rule as GetPaths: a count of one gives AiPathPoint, anything
                    // else gives AiPathCurve.
                    AiPath path = item.PathPoints.Count == 1 ? new AiPathPoint() : new AiPathCurve();
                    path.ComObj = item;
                    paths.Add(path);
                }
                else if (item != null && item.Typename == "CompoundPathItem")
                {
                    AiPathCompound compound = new AiPathCompound();
                    compound.ComObj = item;
                    paths.Add(compound);
                }
            }

            // Holds only path-type items, so it can be shorter than the selection.
            return paths;
        }

        /// <summary>
        /// Gets a list of all texts in the document.
        /// </summary>
        /// <returns>List of texts.</returns>
        public List<AiText> GetTexts()
        {
            List<AiText> texts = new List<AiText>();

            // The COM collection is indexed from 1, so the zero-based counter is shifted by one;
            // with a Count of 3, frames 1, 2 and 3 are read.
            for (int i = 0; i < ComObj.TextFrames.Count; i++)
            {
                var frame = ComObj.TextFrames[i + 1];
                // Kind is compared as an int against the interop enum values; a frame whose kind
                // matches none of the three cases is not added, so the list can be shorter than
                // TextFrames.Count.
                switch ((int)frame.Kind)
                {
                    case (int)Illustrator.TextType.PointText:
                        {
                            AiTextPoint text = new AiTextPoint();
                            text.ComObj = frame;
                            texts.Add(text);
                            break;
                        }

                    case (int)Illustrator.TextType.AreaText:
                        {
                            AiTextArea text = new AiTextArea();
                            text.ComObj = frame;
                            texts.Add(text);
                            break;
                        }

                    case (int)Illustrator.TextType.PathText:
                        {
                            AiTextCurve text = new AiTextCurve();
                            text.ComObj = frame;
                            texts.Add(text);
                            break;
                        }
                }
            }
            // The list is empty when the document has no text frames.
            return texts;
        }

        public List<AiText> GetSelectedTexts()
        {
            List<AiText> texts = new List<AiText>();

            foreach (dynamic item in ((object[])ComObj.Selection))
            {
                // Only text frames have a Kind; other selected items are skipped.
                if (item != null && item.Typename == "TextFrame")
                {
                    // Uses the same mapping as GetTexts from the frame's kind to a point, area or
                    // path-text wrapper.
                    switch ((int)item.Kind)
                    {
                        case (int)Illustrator.TextType.PointText:
                            {
                                AiTextPoint text = new AiTextPoint();
                                text.ComObj = item;
                                texts.Add(text);
                                break;
                            }

                        case (int)Illustrator.TextType.AreaText:
                            {
                                AiTextArea text = new AiTextArea();
                                text.ComObj = item;
                                texts.Add(text);
                                break;
                            }

                        case (int)Illustrator.TextType.PathText:
                            {
                                AiTextCurve text = new AiTextCurve();
                                text.ComObj = item;
                                texts.Add(text);
                                break;
                            }
                    }
                }
            }

            // Holds only text frames of the three handled kinds, in selection order.
            return texts;
        }
    }
}
