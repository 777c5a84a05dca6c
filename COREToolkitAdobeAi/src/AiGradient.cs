/*
 * Wraps an Illustrator gradient COM object and reads it through late-bound calls. Its stops are
 * turned into parallel lists of colors and 0–1 positions, or into stop wrappers. It can also apply
 * the gradient as a fill, by building a GradientColor COM object that points at the gradient.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiGradient
    {
        private dynamic comObj = null;
        private string name = "Illustrator Gradient";
        
        public AiGradient() { }

        /// <summary>
        /// The copy shares the same COM reference, so changes made through either instance affect
        /// one Illustrator gradient.
        /// </summary>
        public AiGradient(AiGradient gradientObject)
        {
            comObj = gradientObject.comObj;
            name = gradientObject.name;
        }
        /// <summary>
        /// Illustrator API: Gradient
        /// </summary>
        public virtual dynamic ComObj
        {
            get { return comObj; }
            set
            {
                comObj = value;
                // Name is read once here, so a later rename in Illustrator is not seen by
                // ToString.
                name = comObj.Name;
            }
        }

        public virtual List<Color> Colors
        {
            get { return GetColors(); }
        }

        public virtual List<double> Parameters
        {
            get { return GetParameters(); }
        }

        public virtual bool IsRadial
        {
            // Any Type other than 1 counts as radial, while the setter only ever writes 1 or 2.
            get { return (comObj.Type != 1); }

            set
            {
                if (value) ComObj.Type = 2;
                else ComObj.Type = 1;
            }
        }

        public List<Color> GetColors()
        {
            List<Color> colors = new List<Color>();
            foreach (var stop in comObj.GradientStops)
            {
                var stopColor = stop.Color;
                // Entries follow GradientStops order, so index i lines up with index i of
                // GetParameters.
                Color color = Illustrator.GetAiGradientColor(stopColor);
                colors.Add(color);
            }
            return colors;
        }

        public List<double> GetParameters()
        {
            List<double> parameters = new List<double>();
            foreach (var stop in comObj.GradientStops)
            {
                // RampPoint is a percentage, so dividing by 100 maps 75 to 0.75.
                double position = stop.RampPoint / 100;
                parameters.Add(position);
            }
            return parameters;
        }

        public List<AiGradientStop> GetStops()
        {
            List<AiGradientStop> stops = new List<AiGradientStop>();
            foreach (var stop in comObj.GradientStops)
            {
                AiGradientStop s = new AiGradientStop();
                s.ComObj = stop;
                stops.Add(s);
            }
            return stops;
        }

        public void ApplyToPath(AiPath path)
        {
            // One GradientColor is created per call and shared by every sub-path of a compound
            // path.
            dynamic gradientColor = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.GradientColor");
            gradientColor.Gradient = comObj;

            // Path types not listed here are left unchanged.
            switch(path.PathType)
            {
                case AiPath.PathTypes.Point:
                    AiPathPoint pointPath = (AiPathPoint)path;
                    pointPath.ComObj.FillColor = gradientColor;
                    break;

                case AiPath.PathTypes.Curve:
                    AiPathCurve curvePath = (AiPathCurve)path;
                    curvePath.ComObj.FillColor = gradientColor;
                    break;

                case AiPath.PathTypes.Compound:
                    AiPathCompound compoundPath = (AiPathCompound)path;
                    // Compound paths get the fill on each sub-path rather than on the compound
                    // object itself.
                    foreach (dynamic sub in compoundPath.ComObj.PathItems) sub.FillColor = gradientColor;
                    break;
            }
        }

        public override string ToString()
        {
            return "Ai Gradient | " + name;
        }
    }
}
