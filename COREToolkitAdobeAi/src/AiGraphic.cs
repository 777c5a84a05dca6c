namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary> Adobe Illustrator .COM Graphic wrapper </summary>
    public class AiGraphic
    {
        private dynamic comObj = null;
        private string name = "Illustrator Graphic";

        /// <summary> Creates a new comObj AiGraphic</summary>
        public AiGraphic() { }

        /// <summary> Returns a new AiGraphic comObj that wraps the specified comObj </summary>
        /// <param name="graphicObject"> Adobe Illustrator .COM API comObj </param>
        /// <returns> AiGraphic comObj that tracks the same Illustrator comObj </returns>
        public AiGraphic(AiGraphic graphicObject)
        {
            // The copy shares the COM object and keeps the cached name, without querying
            // Illustrator again.
            this.comObj = graphicObject.comObj;
            this.name = graphicObject.name;
        }

        /// <summary> Adobe Illustrator .COM API Graphic comObj </summary>
        public virtual object ComObj
        {
            get => this.comObj;
            set
            {
                this.comObj = value;
                // The name is read from the new COM object on each set, so assigning null throws
                // instead of clearing the name.
                this.name = this.comObj.Name;
            }
        }

        /// <summary> Applies this comObj to the specified AiPath </summary>
        /// <param name="path"></param>
        public void ApplyToPath(AiPath path)
        {
            // The cast matches the PathType value, so a path whose PathType does not fit its
            // runtime class fails at the cast.
            switch (path.PathType)
            {
                case AiPath.PathTypes.Point: { AiPathPoint pathPoint = (AiPathPoint)path; comObj.ApplyTo(pathPoint.ComObj); break; }
                case AiPath.PathTypes.Curve: { AiPathCurve pathCurve = (AiPathCurve)path; comObj.ApplyTo(pathCurve.ComObj); break; }
                case AiPath.PathTypes.Compound: { AiPathCompound pathCompound = (AiPathCompound)path; comObj.ApplyTo(pathCompound.ComObj); break; }
                // Any other path type is skipped silently, and no style is applied.
                default: break;
            }
        }

        public override string ToString()
        {
            return "Ai Graphic | " + this.name;
        }
    }
}
