// Stand-in for the engine's Transform: a hierarchy with local position, rotation and scale, and
// the world pose worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = new Vector3(1, 1, 1);
		// A placeholder's blank root is made once, the first time its parent is asked for.
		bool rootMade;

		public Transform parent
		{
			get
			{
				// Reading parent on a placeholder that has no parent makes a blank root above it,
				// once; Unity's parent getter only returns the parent, and null at a root.
				if (parentT == null && go.placeholder && !rootMade)
				{
					rootMade = true;
					GameObject root = new GameObject(go.name + "Root", true, go.asset);
					root.tr.rootMade = true;
					SetParent(root.tr);
				}
				return parentT;
			}
			set { SetParent(value); }
		}

		// Moves this transform under newParent, keeping its world pose.
		internal void SetParent(Transform newParent)
		{
			if (newParent == parentT) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentT != null) parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 ps = newParent != null ? newParent.lossyScale : new Vector3(1, 1, 1);
			localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : Quaternion.Mul(parentT.rotation, localRot); }
			set { localRot = parentT == null ? value : Quaternion.Mul(parentT.rotation.inverse, value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation.Apply(new Vector3(0, 0, 1)); } }
		public Vector3 right { get { return rotation.Apply(new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return rotation.Apply(new Vector3(0, 1, 0)); } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation.Apply(Vector3.Scale(lossyScale, p)); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = rotation.inverse.Apply(p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		// Rotates by Euler angles about the transform's own axes.
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRot = Quaternion.Mul(localRot, Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle)));
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			// On a placeholder, blank children are made until the index exists; Unity throws for
			// an index out of range.
			while (go.placeholder && children.Count <= index)
				new GameObject(go.name + "Child" + children.Count, true, go.asset).tr.SetParent(this);
			return children[index];
		}

		// A child by name, or by a path of names ("a/b").
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform child = t.FindChild(part);
				// A missing part under a placeholder is made as a blank child; Unity's Find
				// returns null instead.
				if (child == null && t.go.placeholder)
				{
					child = new GameObject(part, true, t.go.asset).tr;
					child.SetParent(t);
				}
				if (child == null) return null;
				t = child;
			}
			return t;
		}

		internal Transform FindChild(string name)
		{
			foreach (Transform c in children)
				if (c.go.name == name && !c.go.destroyed) return c;
			return null;
		}
	}
}
