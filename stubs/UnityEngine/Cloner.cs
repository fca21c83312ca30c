// Engine stand-in: Instantiate as Unity does it - every component constructed anew (so field
// initializers run) and given the original's serialized fields; references inside the copied
// hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				copy.NewIdentity();
				foreach (var f in AllFields(original.GetType(), typeof(Object))) f.SetValue(copy, f.GetValue(original));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, map);
			var pairs = new List<(Component from, Component to)>();
			foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) pairs.Add((c, (Component)kv.Value));
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			foreach (var (_, to) in pairs) to.AfterClone();
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			if (!Host.Loading && root.activeInHierarchy) AwakenTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children)
			{
				var cc = CopyTree(child.gameObject, map);
				cc.transform.parentRef = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static void AwakenTree(GameObject go)
		{
			foreach (var c in go.components.ToArray()) if (go.activeInHierarchy) Host.Awaken(c);
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) AwakenTree(child.gameObject);
		}

		static IEnumerable<FieldInfo> AllFields(Type t, Type stop)
		{
			for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Declared)) if (!f.IsLiteral) yield return f;
		}

		/// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
		/// Engine components keep all their own fields.</summary>
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var cached)) return cached;
			var list = new List<FieldInfo>();
			bool engine = type.Assembly == typeof(Object).Assembly;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsLiteral) continue;
					if (engine && t.Assembly == typeof(Object).Assembly) { list.Add(f); continue; }
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			var arr = list.ToArray();
			fieldCache[type] = arr;
			return arr;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// An array or List of arrays or Lists passes here, because only its element type is
			// checked; Unity does not serialize such nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly) return t.IsValueType || t.IsSerializable;
			return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
		}

		static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
		{
			if (v is Object uo) return map.TryGetValue(uo, out var mapped) ? mapped : uo;
			if (v == null)
			{
				if (depth < 7 && declared.IsClass && declared.IsSerializable && !declared.IsArray && declared != typeof(string)
					&& !typeof(Object).IsAssignableFrom(declared) && !declared.IsAbstract && declared.GetConstructor(Type.EmptyTypes) != null
					&& declared.Assembly != typeof(Object).Assembly)
					return Activator.CreateInstance(declared);
				return null;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array arr)
			{
				Type et = t.GetElementType();
				var copy = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), et, map, depth + 1), i);
				return copy;
			}
			if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.GetGenericArguments()[0];
				var copy = (IList)Activator.CreateInstance(t);
				foreach (var e in list) copy.Add(CopyValue(e, et, map, depth + 1));
				return copy;
			}
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return v;
			if (depth >= 7) return null;
			object result = t.IsValueType ? v : (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (var f in b.GetFields(Declared))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					bool engine = b.Assembly == typeof(Object).Assembly;
					if (!engine && (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || !Serializable(f.FieldType))) continue;
					f.SetValue(result, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
				}
			return result;
		}
	}
}
