// Stand-in for the Unity engine's serializer, as Instantiate and AddComponent use it: which fields are
// serialized, copying them into a clone (deep for [Serializable] values, arrays and lists; references
// into the cloned hierarchy remapped) and leaving none of them null on a new component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Clone
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsScriptType(Type t) { return t.Assembly != typeof(Clone).Assembly; }

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(string)
				&& !t.IsArray && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t);
		}
		static bool IsListType(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return !IsScriptType(t) || t.IsDefined(typeof(SerializableAttribute), false);
			// Element and item types are only checked for being serializable, so jagged arrays and
			// nested lists such as List<List<int>> are serialized and copied here. Unity does not
			// serialize such nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (IsListType(t)) return IsSerializableType(t.GetGenericArguments()[0]);
			return IsSerializableClass(t) || (t.IsClass && !IsScriptType(t) && t.IsSerializable);
		}

		/// <summary>The serialized fields of a script type or [Serializable] class, base classes first.</summary>
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (IsSerializableType(f.FieldType)) yield return f;
				}
		}

		internal static void Fill(object target, int depth)
		{
			if (depth > 6) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v != null) { if (IsSerializableClass(t)) Fill(v, depth + 1); continue; }
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, System.Array.CreateInstance(t.GetElementType(), 0));
				else if (IsListType(t)) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsSerializableClass(t) && depth < 6)
				{
					object inst = New(t);
					f.SetValue(target, inst);
					Fill(inst, depth + 1);
				}
			}
		}
		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			if (!IsScriptType(from.GetType())) { from.CopyTo(to, v => Copy(v, map)); return; }
			((Behaviour)to).enabled = ((Behaviour)from).enabled;
			CopyFields(from, to, map);
		}
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
		}
		internal static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (t.IsArray)
			{
				System.Array a = (System.Array)v;
				System.Array copy = System.Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
				return copy;
			}
			if (IsListType(t))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object item in (IList)v) copy.Add(Copy(item, map));
				return copy;
			}
			if (IsSerializableClass(t))
			{
				object copy = New(t);
				// Registering the copy in map makes two fields that share one object in the
				// original share one copy in the clone. Unity serializes these classes by value,
				// so each field would get its own copy.
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}
	}
}
