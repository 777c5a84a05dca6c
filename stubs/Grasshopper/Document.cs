// Stand-in for Grasshopper (the Rhino plug-in host): the document that holds a definition's
// objects and solves them in dependency order, plus the namespaces the plug-in imports.
// Plain own code written from the callers; only what the plug-in and its tests need.
using System.Collections.Generic;

namespace Grasshopper.Kernel
{
    public class GH_Document
    {
        readonly List<IGH_DocumentObject> objects = new List<IGH_DocumentObject>();

        /// <summary>Where the definition is saved; null while it is unsaved.</summary>
        public string FilePath { get; set; }
        public IList<IGH_DocumentObject> Objects => objects.AsReadOnly();
        public int ObjectCount => objects.Count;

        public bool AddObject(IGH_DocumentObject obj, bool update)
        {
            if (obj == null || objects.Contains(obj)) return false;
            if (obj is GH_DocumentObject o) o.m_document = this;
            objects.Add(obj);
            return true;
        }

        public bool RemoveObject(IGH_DocumentObject obj, bool update)
        {
            if (obj is GH_DocumentObject o) o.m_document = null;
            return objects.Remove(obj);
        }

        /// <summary>Clears all data and messages, then solves every object after the objects it gets data from.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            foreach (var obj in objects) (obj as IGH_ActiveObject)?.ClearData();
            foreach (var obj in objects) Solve(obj as IGH_ActiveObject);
        }

        void Solve(IGH_ActiveObject obj)
        {
            if (obj == null || obj.Phase != GH_SolutionPhase.Blank) return;
            obj.Phase = GH_SolutionPhase.Collecting;
            var inputs = obj is IGH_Component c ? c.Params.Input : new List<IGH_Param> { (IGH_Param)obj };
            foreach (var input in inputs)
                foreach (var source in input.Sources)
                    Solve(((IGH_ParamOwned)source).TopLevel);
            obj.Phase = GH_SolutionPhase.Blank;
            obj.CollectData();
            obj.ComputeData();
        }
    }
}

// Namespaces the plug-in imports without using a type from them.
namespace Grasshopper.GUI { internal static class NamespaceAnchor { } }
namespace Grasshopper.GUI.Gradient { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Special { internal static class NamespaceAnchor { } }
namespace GH_IO.Serialization { internal static class NamespaceAnchor { } }
