using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Tests
{
    /// <summary>
    /// A small definition on the canvas: components added to a document, given values or wired, then solved.
    /// </summary>
    public class Definition
    {
        public readonly GH_Document Document = new GH_Document();

        public T Add<T>(T component, params object[][] inputs) where T : GH_Component
        {
            Document.AddObject(component, false);
            for (int i = 0; i < inputs.Length; i++)
                if (inputs[i] != null) Set(component, i, inputs[i]);
            return component;
        }

        public static void Set(GH_Component component, int input, params object[] values) =>
            ((IGH_PersistentParam)component.Params.Input[input]).SetPersistentData(values);

        public static void Wire(GH_Component from, int output, GH_Component to, int input) =>
            to.Params.Input[input].AddSource(from.Params.Output[output]);

        public void Solve() => Document.NewSolution(false);

        /// <summary>The values of one output, unwrapped from their goo.</summary>
        public static List<object> Out(GH_Component component, int output) =>
            component.Params.Output[output].VolatileData.AllData(true).Select(g => g.ScriptVariable()).ToList();

        public static List<string> Errors(GH_Component component) =>
            component.RuntimeMessages(GH_RuntimeMessageLevel.Error).ToList();

        /// <summary>A blank PNG image file of the given size in pixels, at 72 dpi.</summary>
        public static string ImageFile(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), "image " + Guid.NewGuid() + ".png");
            using (var bitmap = new Bitmap(width, height)) { bitmap.SetResolution(72, 72); bitmap.Save(file); }
            return file;
        }
    }
}
