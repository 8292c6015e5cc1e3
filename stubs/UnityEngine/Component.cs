// Stand-in for Unity's Component: the calls a component forwards to its GameObject.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Forwards to the GameObject set by Attach. Only gameObject and transform call Alive() first;
	/// the other members use the stored object directly, where Unity throws
	/// MissingReferenceException for a destroyed component.
	/// </summary>
	public class Component : Object
	{
		GameObject mGameObject;

		internal virtual void Attach(GameObject go)
		{
			mGameObject = go;
			go.components.Add(this);
		}

		/// <summary>
		/// Called by the engine when this component stops being active and enabled.
		/// </summary>
		internal virtual void Deactivated() { }

		public GameObject gameObject { get { Alive(); return mGameObject; } }
		internal GameObject gameObjectInternal { get { return mGameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { mGameObject.BroadcastMessage(methodName); }
	}
}
