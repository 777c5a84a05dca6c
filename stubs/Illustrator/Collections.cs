// Stand-in for Adobe Illustrator's automation objects: the 1-based collections of the in-memory model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;

namespace Illustrator
{
    /// <summary>Every automation object: it knows the list it lives in, so Delete shifts that list.</summary>
    public abstract class Item
    {
        internal IList Container;

        public string Typename => GetType().Name;

        public void Delete() => Container?.Remove(this);
    }

    public abstract class NamedItem : Item
    {
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// A 1-based collection. Count is a property and, through the dynamic binder, also a method,
    /// since the callers use both forms.
    /// </summary>
    public class Collection<T> : DynamicObject, IEnumerable where T : class
    {
        internal readonly List<T> List = new List<T>();
        internal Func<object, T> Create;

        internal Collection(Func<object, T> create = null) { Create = create; }

        public int Count => List.Count;

        public T this[int index] => List[index - 1];

        public T Add(object value = null)
        {
            if (Create == null) throw new NotSupportedException("Items of this collection are not added directly.");
            return Append(Create(value));
        }

        public T GetByName(string name) => List.FirstOrDefault(i => (i as NamedItem)?.Name == name);

        public void RemoveAll() => List.Clear();

        public IEnumerator GetEnumerator() => List.ToList().GetEnumerator();

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Count;
            return binder.Name == "Count" && args.Length == 0;
        }

        internal T Append(T item)
        {
            List.Add(item);
            if (item is Item i) i.Container = List;
            return item;
        }
    }

    /// <summary>Converts coordinate and number arrays, from C# or from a script, to arrays of boxed doubles.</summary>
    internal static class Values
    {
        internal static IEnumerable<object> Items(object value)
        {
            if (value is Jint.Native.JsValue js) value = js.ToObject();
            return value is IEnumerable e && !(value is string) ? e.Cast<object>() : Enumerable.Empty<object>();
        }

        internal static double Number(object value) =>
            Convert.ToDouble(value is Jint.Native.JsValue js ? js.ToObject() : value, CultureInfo.InvariantCulture);

        internal static object[] Doubles(object value) => Items(value).Select(v => (object)Number(v)).ToArray();

        internal static object[] Point(double x, double y) => new object[] { x, y };
    }
}
