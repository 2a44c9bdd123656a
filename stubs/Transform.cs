// Stand-in for Unity's Transform (UnityEngine): parent and children; world position = parent's + local (parents' scale and rotation ignored).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		/// <summary>
		/// Read-only in this stub, unlike Unity, where localEulerAngles can also be set; it returns
		/// the Euler angles the rotation was built from.
		/// </summary>
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform p = parentT; p != null; p = p.parentT) s.Scale(p.localScale);
				return s;
			}
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = world;
				go.Refresh();
			}
		}

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
	}
}
