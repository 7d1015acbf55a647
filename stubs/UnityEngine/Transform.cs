// Stand-in for Unity (UnityEngine): Transform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 mPos, mScale = Vector3.one;
		internal Quaternion mRot = Quaternion.identity;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return mPos; } set { mPos = value; } }
		public Quaternion localRotation { get { return mRot; } set { mRot = value; } }
		public Vector3 localScale { get { return mScale; } set { mScale = value; } }

		public Vector3 position
		{
			get { return (object)mParent == null ? mPos : mParent.TransformPoint(mPos); }
			set { mPos = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)mParent == null ? mRot : mParent.rotation * mRot; }
			set { mRot = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales along the chain component by component and ignores rotations.
		/// Unity derives lossyScale from the world matrix, so a rotated child under a non-uniformly
		/// scaled parent can differ.
		/// </summary>
		public Vector3 lossyScale { get { return (object)mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return mParent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if ((object)mParent != null) mParent.mChildren.Remove(this);
				mParent = value == null ? null : value;
				if ((object)mParent != null) mParent.mChildren.Add(this);
				position = p;
				rotation = r;
				mScale = (object)mParent == null ? s : Divide(s, mParent.lossyScale);
				gameObject.SyncTree();
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = mPos + mRot * Vector3.Scale(mScale, p);
			return (object)mParent == null ? p : mParent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if ((object)mParent != null) p = mParent.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(mRot) * (p - mPos), mScale);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.mChildren) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public int childCount { get { return mChildren.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws its own exception.
		/// </summary>
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}
}
