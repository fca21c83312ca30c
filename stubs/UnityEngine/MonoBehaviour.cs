// Engine stand-in: UnityEngine.MonoBehaviour - coroutines and Invoke, run by the frame loop in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool finished;
		internal long resumeFrame;
		internal float resumeTime = float.NegativeInfinity;
		internal Func<bool> waitUntil;

		/// <summary>Runs the routine to its next yield and records what it waits for.</summary>
		internal void Step()
		{
			object y;
			try
			{
				if (!routine.MoveNext()) { finished = true; return; }
				y = routine.Current;
			}
			catch (Exception e) { finished = true; Debug.LogException(e); return; }
			resumeFrame = Host.FrameCount + 1;
			resumeTime = float.NegativeInfinity;
			waitUntil = null;
			if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
			else if (y is AsyncOperation op) waitUntil = () => op.isDone;
			else if (y is Coroutine c) waitUntil = () => c.finished;
			else if (y is IEnumerator nested)
			{
				Coroutine child = owner.StartCoroutine(nested);
				if (child != null) waitUntil = () => child.finished;
			}
		}

		internal bool Ready()
		{
			if (Host.FrameCount < resumeFrame) return false;
			if (Time.time < resumeTime) return false;
			return waitUntil == null || waitUntil();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal Host.MessageSet messages;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e;
			try { e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { Messages.Convert(value, m.GetParameters()[0].ParameterType) } : null); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
			return Begin(e, methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy || destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { routine = routine, owner = this, methodName = methodName };
			coroutines.Add(c);
			c.Step();
			if (c.finished) coroutines.Remove(c);
			else Host.Track(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines) if (c.methodName == methodName) c.finished = true;
		}
		public void StopAllCoroutines()
		{
			foreach (var c in coroutines) c.finished = true;
		}

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
