// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour: only what the game's scripts call.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool bDestroyed;

		internal virtual bool IsGone { get { return bDestroyed; } }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsGone; }
		public static bool operator ==(Object a, Object b) { return (IsNull(a) && IsNull(b)) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Destroy waits for the end of the frame; null and destroyed objects are ignored.
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
				Engine.listDestroy.Add(go);
		}
		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Clone((GameObject)original);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).bKeep = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool IsGone { get { return bDestroyed || gameObject.IsGone; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string strType) { return gameObject.GetComponent(strType); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken, bStarted;

		static System.Collections.Generic.Dictionary<string, MethodInfo> dicMethod = new System.Collections.Generic.Dictionary<string, MethodInfo>();

		internal MethodInfo FindMethod(string strName, object arg, bool bWithArg)
		{
			string strKey = GetType().FullName + "|" + strName + "|" + bWithArg + "|" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo mi;
			if (!dicMethod.TryGetValue(strKey, out mi))
				dicMethod[strKey] = mi = LookUp(strName, arg, bWithArg);
			return mi;
		}

		MethodInfo LookUp(string strName, object arg, bool bWithArg)
		{
			MethodInfo miNoArg = null;
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != strName) continue;
					ParameterInfo[] pis = mi.GetParameters();
					if (bWithArg && pis.Length == 1 && (arg == null ? !pis[0].ParameterType.IsValueType : pis[0].ParameterType.IsInstanceOfType(arg)))
						return mi;
					if (pis.Length == 0 && miNoArg == null)
						miNoArg = mi;
				}
				if (miNoArg != null && !bWithArg) break;
			}
			return miNoArg;
		}

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null, false); }
		public void StartCoroutine(string methodName, object value) { StartCoroutine(methodName, value, true); }
		void StartCoroutine(string methodName, object value, bool bWithArg)
		{
			MethodInfo mi = FindMethod(methodName, value, bWithArg);
			if (mi == null)
				throw new MissingMethodException(GetType().Name, methodName);
			Engine.StartCoroutine(this, (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 1 ? new object[] { value } : null));
		}
	}

	public class WaitForSeconds
	{
		internal float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
