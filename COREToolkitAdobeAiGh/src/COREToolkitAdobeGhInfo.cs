/*
 * Supplies the assembly metadata Grasshopper shows for this plug-in: name, icon, id, version and
 * author details.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class COREToolkitAdobeGhInfo : GH_AssemblyInfo
    {
        public override string Name => "COREToolkitAdobeGh";
        public override Bitmap Icon => Properties.Resources.ill_App_01;
        public override string Description => "";
        /// <summary>
        /// Grasshopper identifies the assembly by this fixed Guid, so it has to stay the same
        /// across builds.
        /// </summary>
        public override Guid Id => new Guid("43ae9d7e-879b-4718-b1fe-33cd329a768e");
        public override string AuthorName => "Sample Design Group | Sample Lab";
        /// <summary>
        /// This is a literal string, separate from the assembly version metadata that Constants
        /// reads for the tab name.
        /// </summary>
        public override string AssemblyVersion => "1.6.1.0";
        public override string AuthorContact => "contact@sampledesign.example";
    }
}
