// Engine stand-in: lets one process run the game more than once (the tests do) by putting the game
// assembly's static fields back to the values they had before its first run, as a fresh process would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class StaticState
	{
		static List<(FieldInfo field, object value)> snapshot;

		internal static void Restore()
		{
			if (snapshot == null)
			{
				snapshot = new List<(FieldInfo, object)>();
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (asm.GetName().Name != "Assembly-CSharp") continue;
					foreach (var t in asm.GetTypes())
					{
						if (t.ContainsGenericParameters) continue;
						foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) snapshot.Add((f, f.GetValue(null)));
					}
				}
				return;
			}
			foreach (var (field, value) in snapshot) field.SetValue(null, value);
		}
	}
}
