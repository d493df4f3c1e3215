// Stand-in for the engine's Instantiate: copies a whole hierarchy with its components' serialized field
// values; references that point inside the original point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only GameObjects and components are handled: any other asset, such as a Material,
			// fails this cast with an InvalidCastException, while Unity's Instantiate copies any
			// Object.
			GameObject source = original as GameObject ?? ((Component)original).owner;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = Engine.buildingAssets;
			Engine.buildingAssets = false;
			GameObject copy;
			try { copy = CloneTree(source, null, map); }
			finally { Engine.buildingAssets = was; }
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.objectName = source.objectName + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy)
				foreach (Transform t in copy.transform.Descendants(true))
					if (t.owner.activeInHierarchy)
						foreach (Component c in t.owner.components.ToArray()) Engine.Wake(c);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.objectName);
			g.tag = source.tag;
			g.layer = source.layer;
			g.active = source.active;
			map[source] = g;
			map[source.transform] = g.transform;
			if (parent != null) g.transform.SetParentLocal(parent);
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.Attach(c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.owner, g.transform, map);
			return g;
		}

		// What the engine serializes: public fields and [SerializeField] ones of scripts (all fields of
		// the engine's own components), of plain values, engine objects, arrays, lists and
		// [Serializable] classes; the rest keeps what the new object's constructor gave it.
		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !Serialized(f.FieldType)) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return !t.GetGenericArguments()[0].IsArray && Serialized(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !t.IsGenericType;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			Type t = value.GetType();
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (t.IsValueType || value is string) return value;
			if (t.IsArray)
			{
				Array a = (Array)value, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, copy, map);
			return copy;
		}
	}
}
