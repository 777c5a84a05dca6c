/*
 * Grasshopper component that lists the gradients of an Illustrator document. SolveInstance
 * converts the generic input to an AiDoc through CastGoo, asks the document for its gradients and
 * writes them to a single list output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_GradientsGet : GH_Component
    {
        public GH_Ai_GradientsGet() : base("Get Gradients", "GetGrad", 
            "Gets the Illustrator Document's Gradients", 
            Constants.LongName, Constants.Graphics ){}

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.tertiary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Input,
                GH_ParamAccess.item
                );

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // With list access on the output, all gradients of one document go into one list, in
            // the order GetGradients returns them.
            pManager.AddGenericParameter(
                Constants.Gradient.Name,
                Constants.Gradient.NickName,
                Constants.Gradient.Outputs,
                GH_ParamAccess.list
                );
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null; if (!DA.GetData(0, ref docGoo)) return;

            // A missing or unconvertible document ends the solve, and the output is not set.
            AiDoc doc = null; if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            var gradients = new List<AiGradient>();

            // The list returned by GetGradients replaces the one created just above, and that
            // returned list is what gets output.
            gradients = doc.GetGradients();

            DA.SetDataList(0, gradients);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Gradients_Get_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("ad640adb-d99f-4a30-8f02-32845b971cb3");
            }
        }
    }
}
