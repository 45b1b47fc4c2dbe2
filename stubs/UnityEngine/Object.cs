// Stand-in for UnityEngine.Object and ScriptableObject: names, Unity's null for destroyed objects,
// Destroy, Instantiate, FindObjectsOfType and DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Destroyed objects compare equal to null and test false, and Destroy only queues the object
	/// with a due time for Engine. ScriptableObject.CreateInstance runs no Awake or OnEnable,
	/// unlike Unity.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static Object Instantiate(Object original) { return SceneText.Copy(original); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Engine.Components(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class NotRenamed : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class NotConverted : Attribute { }
}
