/*
 * Models a path of type None whose style properties only read and write the base class's stored
 * fields, with no call to a COM object; SetPath does nothing with the layer.
 */
using System.Drawing;
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiPathEmpty : AiPath
    {
        public AiPathEmpty() : base(PathTypes.None) { }
        /// <summary>
        /// Assigns comObj after the base constructor runs, so this instance refers to the same
        /// comObj as the source.
        /// </summary>
        public AiPathEmpty(AiPathEmpty IllustratorPathEmpty) : base(IllustratorPathEmpty)
        {
            comObj = IllustratorPathEmpty.comObj;
        }
        public override string Name { get { return name; } set { name = value; } }
        public override double Opacity { get { return opacity; } set { opacity = value; } }
        public override Color StrokeColor { get { return strokeColor; } set { strokeColor = value; } }
        public override Color FillColor { get { return fillColor; } set { fillColor = value; } }
        public override double Width { get { return strokeWidth; } set { strokeWidth = value; } }
        public override List<double> Pattern { get { return strokePattern; } set { strokePattern = value; } }
        /// <summary>
        /// Runs only when comObj is set; each setter here just writes its backing field, so
        /// reassigning keeps the stored values as they are.
        /// </summary>
        public override void ApplyGraphics()
        {
            if (comObj != null)
            {
                StrokeColor = strokeColor;
                Width = strokeWidth;
                Pattern = strokePattern;
                FillColor = fillColor;
                Opacity = opacity;
            }
        }
        public override void SetPath(AiLayer layer)
        {
        }
        public override string ToString()
        {
            return "Ai Path Empty | " + name;
        }
    }
}
