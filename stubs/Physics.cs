// Stand-in for Unity's cameras and physics (UnityEngine): orthographic cameras looking along +z, colliders hit by their x/y bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float? size;

		// Half the view height in world units; by default a pixel is a unit.
		public float orthographicSize { get { return size ?? Screen.height / 2f; } set { size = value; } }

		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (Object o in all)
					if (o is Camera c && c.enabled && c.go.activeInHierarchy) list.Add(c);
				return list.ToArray();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (position.x - Screen.width / 2f) * unitsPerPixel, c.y + (position.y - Screen.height / 2f) * unitsPerPixel, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixelsPerUnit = Screen.height / (orthographicSize * 2);
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * pixelsPerUnit + Screen.width / 2f, (position.y - c.y) * pixelsPerUnit + Screen.height / 2f, position.z - c.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// Every enabled collider on an active object whose x/y bounds hold the ray's x/y.
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (Object o in Object.all.ToArray())
				if (o is Collider c && c.enabled && c.go.activeInHierarchy && c.Holds(ray.origin.x, ray.origin.y))
					hits.Add(new RaycastHit { collider = c });
			return hits.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual bool Holds(float x, float y) { return false; }

		internal bool Holds(float x, float y, Vector3 min, Vector3 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			float x0 = p.x + min.x * s.x, x1 = p.x + max.x * s.x, y0 = p.y + min.y * s.y, y1 = p.y + max.y * s.y;
			return x >= Mathf.Min(x0, x1) && x <= Mathf.Max(x0, x1) && y >= Mathf.Min(y0, y1) && y <= Mathf.Max(y0, y1);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override bool Holds(float x, float y) { return Holds(x, y, center - size * 0.5f, center + size * 0.5f); }
	}

	public class MeshCollider : Collider
	{
		// The bounds of the object's MeshFilter mesh.
		internal override bool Holds(float x, float y)
		{
			// Here the bounds come from the MeshFilter's mesh; Unity's MeshCollider tests its own
			// sharedMesh.
			Vector3[] v = GetComponent<MeshFilter>()?.mesh.vertices;
			if (v == null || v.Length == 0) return false;
			Vector3 min = v[0], max = v[0];
			foreach (Vector3 p in v)
			{
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
			}
			return Holds(x, y, min, max);
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// The flag is only stored and nothing moves the body, whereas Unity's physics pulls a body
		/// with it set.
		/// </summary>
		public bool useGravity { get; set; } = true;
	}
}
