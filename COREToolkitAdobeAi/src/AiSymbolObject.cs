/*
 * Declares one class with no members, state or behavior.
 */
using Rhino.Display;
using System.Xml.Schema;
using Rhino.Geometry;
using Rhino.DocObjects;
using System.Windows.Forms;
using Rhino;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Without an access modifier, the class is internal to its assembly.
    /// </summary>
    class AiSymbolObject
    {
    }
}
