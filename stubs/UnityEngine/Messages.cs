// Part of the engine stand-in: finds and calls a script's message methods by name, private ones
// too, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>
		/// The most derived method of that name taking at most maxParams parameters.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, int maxParams)
		{
			var key = (type, name, maxParams);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxParams && (found == null || m.GetParameters().Length > found.GetParameters().Length))
						found = m;
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		/// <summary>
		/// Calls the message on every script of the object; true when one had it.
		/// </summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = Find(b.GetType(), name, 1);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
					args = new object[] { value != null && ps[0].ParameterType.IsInstanceOfType(value) ? value : ps[0].HasDefaultValue ? ps[0].DefaultValue : Default(ps[0].ParameterType) };
				Invoke(b, m, args);
			}
			return received;
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		/// <summary>
		/// Calls a script method; an exception is logged and the frame goes on, as in Unity.
		/// </summary>
		internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>
		/// Lifecycle messages: Awake, OnEnable, Start, Update, LateUpdate, OnDisable.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name, 0);
			if (m == null || m.GetParameters().Length != 0) return;
			object result = Invoke(b, m, null);
			// A Start written as a coroutine runs as one.
			if (result is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)result);
		}
	}
}
