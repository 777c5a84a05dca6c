/*
 * Takes matching lists of colours and numeric parameters, stores them in public fields for
 * GradientAttributes_Custom, and passes the colours through. SolveInstance replaces the stored
 * lists only when both inputs have the same count. Otherwise it returns without setting the
 * output, and the previously stored lists stay in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Preview
{
    public class GH_Ai_PreviewGradient : GH_Component
    {
        /// <summary>
        /// colors and parameters are index-paired, so parameters[i] belongs to colors[i].
        /// </summary>
        public List<Color> colors = new List<Color>();
        public List<float> parameters = new List<float>();

        public GH_Ai_PreviewGradient()
            : base("Preview Gradient", "PrevGrad", "Preview a Gradient", Constants.LongName, "Preview")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        public override void CreateAttributes()
        {
            this.colors = new List<Color>();
            // Both lists are emptied whenever the attributes are rebuilt.
            this.parameters = new List<float>();
            m_attributes = new GradientAttributes_Custom(this);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Colors", " ", "The colors to preview", GH_ParamAccess.list);
            pManager.AddNumberParameter("Parameters", " ", "The colors to preview", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter("Colors", " ", "The colors", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Color> cols_In = new List<Color>();
            List<double> paras_In = new List<double>();

            // Get Inputs
            DA.GetDataList(0, cols_In);
            DA.GetDataList(1, paras_In);

            // A mismatch such as 3 colours with 2 parameters ends the solve here, so the fields
            // keep their last values and nothing is output. Two empty inputs pass this check and
            // clear the stored lists.
            if (paras_In.Count != cols_In.Count) return;

            this.colors = cols_In;
            this.parameters = new List<float>();
            foreach (double d in paras_In)
            {
                // Each value is narrowed to float and stored as given, with no clamping or
                // sorting.
                this.parameters.Add((float)d);
            }

            // Set Output
            DA.SetDataList(0, cols_In);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Preview_Gradient_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("bbcc2651-1a82-4e56-85a9-992edf656db5"); }
        }
    }
}
