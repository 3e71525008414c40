// Stand-in for the Unity player loop: the scene's objects, Awake/Start/Update/OnGUI, coroutines,
// deferred Destroy, LoadLevel and Instantiate. The host (example/) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fFrameTime = 1f / 30f;
		public static float fTime;
		/// <summary>Builds the named scene's objects (the host's part); called by LoadLevel at the end of a frame.</summary>
		public static Action<string> SceneBuilder;
		public static Action<string> Output = Console.WriteLine;
		public static string strLoadedLevel;
		internal static string strPendingLevel;
		internal static List<GameObject> listObj = new List<GameObject>();
		internal static List<GameObject> listDestroy = new List<GameObject>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> listCoroutine = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static Dictionary<IEnumerator, float> dicWakeTime = new Dictionary<IEnumerator, float>();
		static int iBuilding;

		public static IList<GameObject> Objects { get { return listObj.AsReadOnly(); } }

		/// <summary>Clears everything, as a new start of the program.</summary>
		public static void Reset()
		{
			listObj.Clear(); listDestroy.Clear(); listCoroutine.Clear(); dicWakeTime.Clear();
			fTime = 0; strPendingLevel = null; strLoadedLevel = null; iBuilding = 0;
			Resources.dicCache.Clear();
			Screen.SetResolution(640, 960, false);
		}

		/// <summary>Objects made between BeginBuild and EndBuild wake together, as a loaded scene does.</summary>
		public static void BeginBuild() { iBuilding++; }
		public static void EndBuild()
		{
			if (--iBuilding == 0)
				foreach (GameObject go in listObj.ToArray())
					if (go.activeInHierarchy) Awaken(go);
		}

		public static void LoadLevel(string name)
		{
			strPendingLevel = name;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in asm.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new TypeLoadException(name);
		}

		// Awake for every component of go and its active children that has not woken yet.
		internal static void Awaken(GameObject go)
		{
			if (iBuilding > 0 || go.bTemplate) return;
			foreach (Component c in go.listComponent.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.bAwoken || !go.activeInHierarchy) continue;
				mb.bAwoken = true;
				Call(mb, "Awake");
			}
			foreach (Transform t in go.transform.listChild.ToArray())
				if (t.gameObject.activeSelf) Awaken(t.gameObject);
		}

		static object Call(MonoBehaviour mb, string strName)
		{
			MethodInfo mi = mb.FindMethod(strName, null, false);
			return mi == null ? null : mi.Invoke(mb, null);
		}

		internal static void StartCoroutine(MonoBehaviour mb, IEnumerator ie)
		{
			listCoroutine.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(mb, ie));
			Step(mb, ie);
		}

		static void Step(MonoBehaviour mb, IEnumerator ie)
		{
			if (!ie.MoveNext())
			{
				listCoroutine.RemoveAll(kv => kv.Value == ie);
				dicWakeTime.Remove(ie);
				return;
			}
			WaitForSeconds wfs = ie.Current as WaitForSeconds;
			dicWakeTime[ie] = fTime + (wfs == null ? 0 : wfs.fSeconds);
		}

		static bool IsLive(MonoBehaviour mb) { return mb && mb.gameObject.activeInHierarchy; }

		/// <summary>One frame: time, Start, Update, coroutines, OnGUI, then destroys and a pending LoadLevel.</summary>
		public static void Frame()
		{
			fTime += fFrameTime;
			List<MonoBehaviour> listMb = new List<MonoBehaviour>();
			foreach (GameObject go in listObj.ToArray())
				foreach (Component c in go.listComponent)
					if (c is MonoBehaviour && ((MonoBehaviour)c).bAwoken) listMb.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in listMb)
			{
				if (!IsLive(mb) || !mb.enabled || mb.bStarted) continue;
				mb.bStarted = true;
				IEnumerator ie = Call(mb, "Start") as IEnumerator;
				if (ie != null) StartCoroutine(mb, ie);
			}
			foreach (MonoBehaviour mb in listMb)
				if (IsLive(mb) && mb.enabled && mb.bStarted) Call(mb, "Update");
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> kv in listCoroutine.ToArray())
			{
				if (!IsLive(kv.Key)) { listCoroutine.Remove(kv); dicWakeTime.Remove(kv.Value); continue; }
				if (dicWakeTime.ContainsKey(kv.Value) && dicWakeTime[kv.Value] <= fTime + 0.0001f)
					Step(kv.Key, kv.Value);
			}
			foreach (MonoBehaviour mb in listMb)
				if (IsLive(mb) && mb.enabled && mb.bStarted) Call(mb, "OnGUI");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (listDestroy.Count > 0)
			{
				GameObject go = listDestroy[0];
				listDestroy.RemoveAt(0);
				DestroyNow(go);
			}
			if (strPendingLevel != null)
			{
				string strLevel = strPendingLevel;
				strPendingLevel = null;
				foreach (GameObject go in listObj.ToArray())
					if (go.transform.parentT == null && !go.bKeep) DestroyNow(go);
				strLoadedLevel = strLevel;
				Log("LoadLevel " + strLevel);
				BeginBuild();
				SceneBuilder(strLevel);
				EndBuild();
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.bDestroyed) return;
			foreach (Transform t in go.transform.listChild.ToArray())
				DestroyNow(t.gameObject);
			go.bDestroyed = true;
			go.transform.parent = null;
			listObj.Remove(go);
		}

		public static void Log(string str)
		{
			if (Output != null) Output(str);
		}

		// Copies a whole tree; references into the copied tree point at the copy.
		internal static GameObject Clone(GameObject goSrc)
		{
			Dictionary<object, object> dicMap = new Dictionary<object, object>();
			BeginBuild();
			GameObject goNew = CloneTree(goSrc, dicMap);
			goNew.name = goSrc.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in dicMap)
				if (kv.Key is Component && !(kv.Key is Transform))
					CopyFields((Component)kv.Key, (Component)kv.Value, dicMap);
			iBuilding--;
			if (goNew.activeInHierarchy) Awaken(goNew);
			return goNew;
		}

		static GameObject CloneTree(GameObject goSrc, Dictionary<object, object> dicMap)
		{
			GameObject goNew = new GameObject(goSrc.name) { tag = goSrc.tag, bActive = goSrc.bActive };
			dicMap[goSrc] = goNew;
			dicMap[goSrc.transform] = goNew.transform;
			goNew.transform.localPosition = goSrc.transform.localPosition;
			goNew.transform.localScale = goSrc.transform.localScale;
			goNew.transform.rotation = goSrc.transform.rotation;
			foreach (Component c in goSrc.listComponent)
				dicMap[c] = goNew.AddComponent(c.GetType());
			foreach (Transform t in goSrc.transform.listChild)
				CloneTree(t.gameObject, dicMap).transform.parent = goNew.transform;
			return goNew;
		}

		static void CopyFields(Component cSrc, Component cNew, Dictionary<object, object> dicMap)
		{
			for (Type t = cSrc.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(MonoBehaviour)) continue;
					object val = fi.GetValue(cSrc);
					if (val != null && dicMap.ContainsKey(val))
						val = dicMap[val];
					else if (val is Array)
						val = ((Array)val).Clone();
					else if (val is List<EventDelegate>)
						val = ((List<EventDelegate>)val).ConvertAll(ed => ed.CloneFor(dicMap));
					fi.SetValue(cNew, val);
				}
			}
		}
	}
}
