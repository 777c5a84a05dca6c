/*
 * Resolves a generic Grasshopper input into an Illustrator document, layer or artboard, accepting
 * either that exact object or one higher in the chain. Each method first tries the target type,
 * then builds it from a document, then from an application by first creating a document from it.
 * The result goes into the ref argument and the return value reports success. On failure the ref
 * is left as it was.
 */
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public static class CastGoo
    {
        public static bool ToAiDoc(this IGH_Goo input, ref AiDoc document)
        {
            AiApp app;
            if (input.CastTo<AiDoc>(out AiDoc doc))
            {
                document = doc;
                return true;
            }
            else if (input.CastTo<AiApp>(out app))
            {
                // An application input is promoted with new AiDoc(app); which document that wraps
                // is decided by the AiDoc constructor.
                document = new AiDoc(app);
                return true;
            }
            else return false;
        }

        public static bool ToAiLayer(this IGH_Goo input, ref AiLayer layer)
        {
            AiApp app; AiDoc document;
            if (input.CastTo<AiLayer>(out AiLayer lyr))
            {
                layer = lyr;
                return true;
            }
            else if (input.CastTo<AiDoc>(out document))
            {
                // A document input is promoted through the AiLayer constructor rather than by
                // choosing a layer here.
                layer = new AiLayer(document);
                return true;
            }
            else if (input.CastTo<AiApp>(out app))
            {
                // Two-step promotion from application to document to layer; ToAiArtboard uses the
                // same chain.
                document = new AiDoc(app);
                layer = new AiLayer(document);
                return true;
            }
            else return false;
        }

        public static bool ToAiArtboard(this IGH_Goo input, ref AiArtBoard artboard)
        {
            AiApp app; AiDoc document;
            if (input.CastTo<AiArtBoard>(out AiArtBoard brd))
            {
                artboard = brd;
                return true;
            }
            else if (input.CastTo<AiDoc>(out document))
            {
                artboard = new AiArtBoard(document);
                return true;
            }
            else if (input.CastTo<AiApp>(out app))
            {
                document = new AiDoc(app);
                artboard = new AiArtBoard(document);
                return true;
            }
            else return false;
        }
    }
}
