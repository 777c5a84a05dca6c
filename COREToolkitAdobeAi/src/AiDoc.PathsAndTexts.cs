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
            List<AiPath> list = new List<AiPath>();

            foreach (var p in ComObj.PathItems)
            {
                // A path with exactly one point is wrapped as a point path; every other count,
                // including zero, becomes a curve.
                if (p.PathPoints.Count == 1)
                {
                    AiPathPoint acp = new AiPathPoint();
                    acp.ComObj = p;
                    list.Add(acp);
                }
                else
                {
                    AiPathCurve acc = new AiPathCurve();
                    acc.ComObj = p;
                    list.Add(acc);
                }
            }

            // Compound paths are appended after all plain paths, so the list always holds plain
            // paths first.
            foreach (var cp in comObj.CompoundPathItems)
            {
                AiPathCompound acp = new AiPathCompound();
                acp.ComObj = cp;
                list.Add(acp);
            }

            return list;
        }

        public List<AiPath> GetSelectedPaths()
        {
            List<AiPath> list = new List<AiPath>();

            // Selection is read as an object array, and null entries in it are skipped rather than
            // wrapped.
            foreach (dynamic p in ((object[])ComObj.Selection))
            {
                // Selected items are wrapped as GetPaths wraps them, told apart by their type;
                // items that are no path are skipped.
                if (p != null && p.Typename == "PathItem")
                {
                    AiPath acc = p.PathPoints.Count == 1 ? new AiPathPoint() : new AiPathCurve();
                    acc.ComObj = p;
                    list.Add(acc);
                }
                else if (p != null && p.Typename == "CompoundPathItem")
                {
                    AiPathCompound acp = new AiPathCompound();
                    acp.ComObj = p;
                    list.Add(acp);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets a list of all texts in the document.
        /// </summary>
        /// <returns>List of texts.</returns>
        public List<AiText> GetTexts()
        {
            List<AiText> list = new List<AiText>();

            // Count is read from the document again on every pass of the loop.
            for (int i = 0; i < ComObj.TextFrames.Count; i++)
            {
                // Automation collections are indexed from 1, so the zero-based loop counter is
                // shifted by one when reading a frame.
                var t = ComObj.TextFrames[i + 1];
                // Kind 0 becomes point text, 1 area text and 2 path text; a frame of any other
                // kind is left out of the list.
                switch ((int)t.Kind)
                {
                    case 0:
                        {
                            AiTextPoint atp = new AiTextPoint();
                            atp.ComObj = t;
                            list.Add(atp);
                            break;
                        }

                    case 1:
                        {
                            AiTextArea atp = new AiTextArea();
                            atp.ComObj = t;
                            list.Add(atp);
                            break;
                        }

                    case 2:
                        {
                            AiTextCurve atp = new AiTextCurve();
                            atp.ComObj = t;
                            list.Add(atp);
                            break;
                        }
                }
            }
            return list;
        }

        public List<AiText> GetSelectedTexts()
        {
            List<AiText> list = new List<AiText>();

            foreach (dynamic p in ((object[])ComObj.Selection))
            {
                // Only text frames have a Kind; other selected items are skipped.
                if (p != null && p.Typename == "TextFrame")
                {
                    // Selected items use the same Kind mapping as GetTexts, and items of any other
                    // kind are not added.
                    switch ((int)p.Kind)
                    {
                        case 0:
                            {
                                AiTextPoint atp = new AiTextPoint();
                                atp.ComObj = p;
                                list.Add(atp);
                                break;
                            }

                        case 1:
                            {
                                AiTextArea atp = new AiTextArea();
                                atp.ComObj = p;
                                list.Add(atp);
                                break;
                            }

                        case 2:
                            {
                                AiTextCurve atp = new AiTextCurve();
                                atp.ComObj = p;
                                list.Add(atp);
                                break;
                            }
                    }
                }
            }

            return list;
        }
    }
}
