// Stand-in for UnityEngine.GameObject and Transform: object tree, tags, active state, components, messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> listComponent = new List<Component>();
		internal bool bActive = true, bKeep, bTemplate;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool bTemplate)
		{
			this.name = name;
			this.bTemplate = bTemplate;
			transform = new Transform { gameObject = this };
			if (!bTemplate)
				Engine.listObj.Add(this);
		}

		internal override bool IsGone { get { return bDestroyed; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return bActive; } }
		public bool activeInHierarchy { get { return bActive && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bActive = value;
			if (value && activeInHierarchy)
				Engine.Awaken(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in listComponent)
				if (c is T) return c as T;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in listComponent)
				if (c.GetType().Name == type) return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			listComponent.Add(c);
			if (!bTemplate && activeInHierarchy)
				Engine.Awaken(this);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }
		void SendMessage(string methodName, object value, bool bWithArg)
		{
			bool bReceived = false;
			foreach (Component c in listComponent.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				MethodInfo mi = mb == null ? null : mb.FindMethod(methodName, value, bWithArg);
				if (mi == null) continue;
				bReceived = true;
				mi.Invoke(mb, mi.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!bReceived)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.listObj)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] gos = FindGameObjectsWithTag(tag);
			return gos.Length > 0 ? gos[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.listObj.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> listChild = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		/// <summary>No panel here is rotated, so an object's own rotation is its world rotation.</summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT != null) parentT.listChild.Remove(this);
				parentT = value;
				if (value != null) value.listChild.Add(this);
			}
		}
		public Transform FindChild(string name)
		{
			return listChild.Find(t => t.gameObject.name == name);
		}
	}
}
