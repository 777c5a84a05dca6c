namespace CORE.Toolkit.Adobe.Ai;

/// <summary>
/// Broker class that represents an Adobe Illustrator 'Brush' (.ai file format).
/// </summary>
public class AiBrush
{
    private dynamic comObj = null; // Raw Adobe handler object
    private string name = "Illustrator Brush"; // Brush name
    
    /// <summary>
    /// New Adobe Illustrator Brush object.
    /// </summary>
    public AiBrush() { }

    /// <summary>
    /// New Adobe Illustrator Brush object from existing reference.
    /// </summary>
    public AiBrush(AiBrush brushObject)
    {
        // Shares the same COM handle rather than creating a new brush, so both wrappers drive one
        // application brush.
        comObj = brushObject.comObj;
        name = brushObject.name;
    }

    /// <summary>
    /// The raw Adobe handle for this brush element.
    /// </summary>
    public virtual dynamic ComObj
    {
        get { return comObj; }
        set 
        {
            comObj = value;
            // Setting the handle also refreshes the cached name from the COM object, so name and
            // handle stay in step; a handle without a Name member fails here at runtime.
            name = comObj.Name;
        }
    }

    /// <summary>
    /// Applies this brush to the given AiPath passed in.
    /// </summary>
    public void ApplyToPath(AiPath path)
    {
        // A path type with no matching case is left unbrushed without any error.
        switch(path.PathType)
        {
            case AiPath.PathTypes.Point:
                // The cast relies on PathType agreeing with the runtime type; a mismatch throws.
                AiPathPoint p = (AiPathPoint)path;
                comObj.ApplyTo(p.ComObj);
                break;
            case AiPath.PathTypes.Curve:
                AiPathCurve cv = (AiPathCurve)path;
                comObj.ApplyTo(cv.ComObj);
                break;
            case AiPath.PathTypes.Compound:
                AiPathCompound cc = (AiPathCompound)path;
                comObj.ApplyTo(cc.ComObj);
                break;
        }
    }

    /// <summary>
    /// Returns string containing Ai Brush name.
    /// </summary>
    public override string ToString()
    {
        return "Ai Brush | " + name;
    }
}
