// Stand-in for UnityScript's runtime library: UnityScript.Lang.Array, a growable list of objects, and
// UnityBuiltins.parseFloat.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> m_items = new List<object>();
		public Array() { }
		public Array(int capacity) { }
		public Array(params object[] items) { if (items != null) m_items.AddRange(items); }
		public Array(IEnumerable items) { foreach (object o in items) m_items.Add(o); }
		public int length { get { return m_items.Count; } set { while (m_items.Count > value) m_items.RemoveAt(m_items.Count - 1); while (m_items.Count < value) m_items.Add(null); } }
		public int Count { get { return m_items.Count; } }
		public object this[int index]
		{
			get { return m_items[index]; }
			set { if (index >= m_items.Count) length = index + 1; m_items[index] = value; }
		}
		public int Push(object value) { m_items.Add(value); return m_items.Count; }
		public int Add(object value) { return Push(value); }
		public object Pop() { object v = m_items[m_items.Count - 1]; m_items.RemoveAt(m_items.Count - 1); return v; }
		public void RemoveAt(int index) { m_items.RemoveAt(index); }
		public void Remove(object value) { m_items.Remove(value); }
		public void Clear() { m_items.Clear(); }
		public bool Contains(object value) { return m_items.Contains(value); }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(object value)
		{
			if (value is float) return (float)value;
			float f;
			return float.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN;
		}
	}
}
