// Engine stand-in: how Unity finds and calls message methods by name (SendMessage, Awake, Update, ...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>The most derived method of that name with no parameter or, when an argument is given, one.</summary>
		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (cache.TryGetValue(key, out var found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 1 && withArg) { best = m; break; }
					if (n == 0 && best == null) best = m;
				}
				if (best != null && (best.GetParameters().Length == 1 || !withArg)) break;
			}
			cache[key] = best;
			return best;
		}

		internal static object Convert(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (to.IsPrimitive || to.IsEnum))
				return to.IsEnum ? Enum.ToObject(to, value) : System.Convert.ChangeType(value, to);
			return value;
		}

		/// <summary>Calls a message method; an exception is logged as Unity does and the caller goes on.</summary>
		internal static object Call(Component target, MethodInfo m, object value)
		{
			try
			{
				var ps = m.GetParameters();
				return m.Invoke(target, ps.Length == 1 ? new[] { Convert(value, ps[0].ParameterType) } : null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static bool Deliver(GameObject go, string name, object value, bool hasArg)
		{
			bool any = false;
			if (!go.activeInHierarchy || !go.IsLive) return false;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, hasArg);
				if (m == null) continue;
				any = true;
				Call(c, m, value);
			}
			return any;
		}

		static void NoReceiver(GameObject go, string name, SendMessageOptions options, bool any)
		{
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		internal static void Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			NoReceiver(go, name, options, Deliver(go, name, value, hasArg));
		}
		internal static void Upwards(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.parent) any |= Deliver(t.gameObject, name, value, hasArg);
			NoReceiver(go, name, options, any);
		}
		internal static void Broadcast(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			NoReceiver(go, name, options, BroadcastTo(go, name, value, hasArg));
		}
		static bool BroadcastTo(GameObject go, string name, object value, bool hasArg)
		{
			bool any = Deliver(go, name, value, hasArg);
			foreach (var child in go.transform.children.ToArray()) any |= BroadcastTo(child.gameObject, name, value, hasArg);
			return any;
		}
	}
}
