// Stand-in for UnityEngine.Transform: the hierarchy and local/world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public Transform root { get { return parentTransform != null ? parentTransform.root : this; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal void SetParent(Transform value, bool keepWorld)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			else if (gameObject.inScene) Engine.roots.Add(gameObject);
			// Only world position and rotation are restored here. Unity's SetParent with
			// worldPositionStays also changes localScale to keep the world scale.
			if (keepWorld) { position = p; rotation = r; }
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = (parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value).Normalized(); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; } }
		/// <summary>
		/// Read-only here; in Unity, setting up also turns the transform.
		/// </summary>
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform != null ? parentTransform.TransformPoint(p) : p;
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform != null ? parentTransform.InverseTransformPoint(point) : point) - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 v = new Vector3(x, y, z);
			position += relativeTo == Space.Self ? rotation * v : v;
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
