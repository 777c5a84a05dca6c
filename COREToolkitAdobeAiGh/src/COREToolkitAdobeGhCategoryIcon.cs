/*
 * Registers, during priority loading, an icon and the symbol letter 'A' for the Grasshopper tab
 * named by Constants.LongName, then lets loading proceed.
 */
using Grasshopper;
using Grasshopper.Kernel;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class COREToolkitAdobeGhCategoryIcon : GH_AssemblyPriority
    {
        public object Properties { get; private set; }

        public override GH_LoadingInstruction PriorityLoad()
        {
            // LongName includes the assembly's major and minor version, so the icon is attached to
            // the same versioned tab name the components use.
            Instances.ComponentServer.AddCategoryIcon(Constants.LongName, CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_App_01);
            Instances.ComponentServer.AddCategorySymbolName(Constants.LongName, 'A');
            return GH_LoadingInstruction.Proceed;
        }
    }
}
