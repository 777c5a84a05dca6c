/*
 * Wraps one Illustrator artboard, held as a late-bound COM object, and caches its name for
 * ToString. The constructors attach to an artboard in an AiDoc or create a 100 by 100 one, and
 * setters write through to the COM object.
 */
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiArtBoard
    {
        dynamic comObj = null;
        string name = "Illustrator Artboard";
        public AiArtBoard() { }
        // New Artboard in attached Doc
        public AiArtBoard(AiDoc doc)
        {
            try
            {
                // One is added to the active index before indexing the collection; if either call
                // throws, the catch creates a new artboard instead.
                int activeIndex = doc.ComObj.Artboards.GetActiveArtboardIndex();
                comObj = doc.ComObj.Artboards[activeIndex + 1];
            }
            catch
            {
                comObj = doc.ComObj.Artboards.Add(ToIllustrator.ToIllRectArray(new Rectangle3d(Plane.WorldXY, 100, 100)));
            }

            name = comObj.Name;
        }
        // New artboard with name in attached doc
        public AiArtBoard(AiDoc doc, string artboardName)
        {
            try
            {
                comObj = null;
                // see if the artboard already exists
                comObj = doc.FindArtboard(artboardName);

                // A null lookup result means no artboard has that name, so one is created and
                // named.
                if(comObj == null)
                {
                    comObj = doc.ComObj.Artboards.Add(ToIllustrator.ToIllRectArray(new Rectangle3d(Plane.WorldXY, 100, 100)));
                    comObj.Name = artboardName;
                }
            }
            catch
            {
                comObj = doc.ComObj.Artboards.Add(ToIllustrator.ToIllRectArray(new Rectangle3d(Plane.WorldXY, 100, 100)));
                comObj.Name = artboardName;
            }
            name = comObj.Name;
        }
        public virtual object ComObj
        {
            get { return comObj; }
            set
            {
                comObj = value;
                // Rereads the name from the new object so the cache matches it; a null value
                // throws here.
                name = comObj.Name;
            }
        }
        public virtual string Name
        {
            get { return name; }
            set
            {
                // The COM name is written first, so the cache changes only if that write succeeds.
                comObj.Name = value;
                name = value;
            }
        }
        public virtual Rectangle3d Boundary
        {
            // Not cached; the rectangle is read from Illustrator on each get.
            get { return Illustrator.GetArtboardBoundary(comObj); }
            set 
            { 
                comObj.ArtboardRect = ToIllustrator.ToIllRectArray(value);
            }
        }

        public override string ToString()
        {
            return "Ai Artboard | " + name;
        }
    }
}
