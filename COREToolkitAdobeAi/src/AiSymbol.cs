using Rhino.Geometry;


namespace CORE.Toolkit.Adobe.Ai
{
    public class AiSymbol
    {
        dynamic comObj = null;
        dynamic symbolItem = null;

        string name = "Illustrator Symbol";
        Point3d location = new Point3d();
        double angle = 0.0;
        double scale = 1.0;
        // The angle and scale the placed item has now; Rotate and Resize act relative to them.
        double placedAngle = 0.0;
        double placedScale = 1.0;

        public AiSymbol() { }

        /// <summary>
        /// The copy shares the same COM symbol and placed item as the source; only the location
        /// point is newly built.
        /// </summary>
        public AiSymbol(AiSymbol symbolObject)
        {
            comObj = symbolObject.comObj;
            symbolItem = symbolObject.symbolItem;
            name = symbolObject.name;
            location = new Point3d(symbolObject.location);
            angle = symbolObject.angle;
            scale = symbolObject.scale;
            placedAngle = symbolObject.placedAngle;
            placedScale = symbolObject.placedScale;
        }

        virtual public object ComObj
        {
            set
            {
                // The assigned object must expose Name, which replaces the default display name.
                comObj = value;
                name = comObj.Name;
            }
            get { return comObj; }
        }

        virtual public Point3d Location
        {
            set
            {
                if(!(symbolItem is null))
                {
                    SetLocation(value); 
                }
                else
                {
                    location = new Point3d(value);
                }
            }
            get
            {
                if (!(symbolItem is null))
                {
                    location = new Point3d(symbolItem.Left + symbolItem.Width / 2, symbolItem.Top - symbolItem.Height / 2, 0);

                    return location;
                }
                else
                {
                    return location;
                }
            }
        }

        virtual public double Scale
        {
            set { 
                scale = value;
                SetScale();
            }
            get { return scale; }
        }

        virtual public double Angle
        {
            set
            {
                angle = value;
                SetRotation();
            }
            get { return angle; }
        }

        public void AddToLayer(AiLayer layer)
        {
            // Each call places a new instance and replaces the one tracked here; the stored scale,
            // angle and location are applied to it.
            symbolItem = layer.ComObj.SymbolItems.Add(comObj);
            placedAngle = 0.0;
            placedScale = 1.0;
            SetScale();
            SetRotation();
            SetLocation(location);
        }

        protected void SetLocation(Point3d location)
        {
            this.location = new Point3d(location);

            // Centres the item on the point: Left is X minus half the width and Top is Y plus half
            // the height. For example, X=100 and Width=40 give Left=80.
            symbolItem.Left = (location.X - (symbolItem.Width / 2));
            symbolItem.Top = (location.Y + (symbolItem.Height / 2));
        }

        protected void SetRotation()
        {
            // Before AddToLayer places the symbol, the angle is only stored and no rotation is
            // applied. Rotate is relative, so the item turns by the change from its placed angle.
            if(!(symbolItem is null))           
            {
                symbolItem.Rotate(angle - placedAngle);
                placedAngle = angle;
            }
        }

        protected void SetScale()
        {
            // Resize takes percentages of the current size, so going from the placed scale 1 to 1.5
            // passes 150 on both axes.
            if (!(symbolItem is null))           
            {
                symbolItem.Resize(scale / placedScale * 100, scale / placedScale * 100);
                placedScale = scale;
            }
        }

        public override string ToString()
        {
            return "Ai Symbol | " + name;
        }
    }
}
