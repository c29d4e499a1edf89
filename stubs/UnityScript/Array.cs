// Stand-in for UnityScript's growable Array (UnityScript.Lang.Array): add items, read its length,
// and turn it into a typed built-in array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public int length
		{
			get { return items.Count; }
		}

		// A System.Array of that element type holding the items in order (e.g. a Transform[]).
		public System.Array ToBuiltin(System.Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				builtin.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(items[i], type), i);
			return builtin;
		}
	}
}
