using UnityEngine;

namespace ME
{
	public static class MEMath
	{
		public struct Bounds
		{
			public struct HitInfo
			{
				public Vector3 collisionPoint;
			}
		}
	}

	// Oriented box collider of the game's own geometry (MathX.Bounds), placed by its transform.
	public class MECollider : MonoBehaviour
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public MathX.Bounds bounds
		{
			get { return new MathX.Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale), transform.rotation); }
		}

		// Same point test as MathX.Bounds.Contains(Bounds); the hit point is the mean of the points of
		// either box found inside the other.
		public bool Intersects(MECollider other, out MEMath.Bounds.HitInfo hit)
		{
			MathX.Bounds a = bounds;
			MathX.Bounds b = other.bounds;
			Vector3 sum = Vector3.zero;
			int count = 0;
			foreach (Vector3 p in a.GetPoints())
			{
				if (b.Contains(p)) { sum += p; count++; }
			}
			foreach (Vector3 p in b.GetPoints())
			{
				if (a.Contains(p)) { sum += p; count++; }
			}
			hit = new MEMath.Bounds.HitInfo();
			if (count == 0)
				return false;
			hit.collisionPoint = sum / count;
			return true;
		}
	}
}
