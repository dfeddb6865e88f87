/*
 * Collects float and vector helpers: truncation to two decimals, ratios and percentages, points on
 * a circle, snapping to a grid, and triangle indices for a mesh with one quad per cell. The nested
 * Bounds struct is an oriented box built from center, size and rotation. Its Contains methods test
 * points and sampled box points, and IsBack tracks corner movement between two box states to find
 * when a corner crosses a plane through this box's front face.
 */
using System.Linq;
using UnityEngine;
public static class MathX
{

	/// <summary>
	/// Truncates toward zero rather than rounding: 1.239 becomes 123.9, is cast to 123 and gives
	/// 1.23, while -1.239 gives -1.23.
	/// </summary>
	public static float RoundBy2(float value)
	{
		return (int)(value * 100) / 100.0F;
	}

	public static Vector2 RoundBy2(Vector2 v)
	{
		return new Vector2 (RoundBy2(v.x), RoundBy2(v.y));
	}

	public static Vector3 RoundBy2(Vector3 v)
	{
		return new Vector3 (RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z));
	}
	
	public static Vector4 RoundBy2(Vector4 v)
	{
		return new Vector4 (RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
	}

    public static Quaternion RoundBy2(Quaternion v)
    {
        return new Quaternion(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
    }

    public static float GetPerc(int current, int max)
    {
        return GetPerc((float) current, (float) max);
    }

    /// <summary>
    /// Returns a fraction, not a percent: 3 of 4 gives 0.75, and a max of zero gives 0 instead of
    /// dividing.
    /// </summary>
    public static float GetPerc(float current, float max)
    {
        if (max == 0)
        {
            return 0;
        }
        return current/max;
    }

	public static float GetPercentFrom(float percent, float value)
	{
		return value * percent;
	}
	
	public static int GetPercentFrom(float percent, int value)
	{
		return Mathf.FloorToInt(value * percent);
	}
	
	/// <summary>
	/// Treats percent as a whole number: 25 of 80 gives 0.25 times 80, which is 20; 33 of 10 gives
	/// 3.3, floored to 3.
	/// </summary>
	public static int GetPercentFrom(int percent, int value)
	{
		return GetPercentFrom(percent / 100f, value);
	}

	/// <summary>
	/// Spreads angle degrees evenly over count slots and returns the point for slot iteration. X
	/// uses sine and y uses cosine, so zero points along +y. With angle 360, count 4, iteration 1
	/// and radius 2, the result is (2, 0).
	/// </summary>
	public static Vector2 ArrangeByCircle(int iteration, int count, float angle, float radius, float startAngle = 0f)
	{
		angle *= Mathf.Deg2Rad;
		startAngle *= Mathf.Deg2Rad;
		
		Vector2 v = Vector2.zero;
        v.x = Mathf.Sin(angle / count * iteration + startAngle) * radius;
        v.y = Mathf.Cos(angle / count * iteration + startAngle) * radius;
		return v;
	}

	/// <summary>
	/// Rounds each component up to the next multiple of the grid step: 5 on a grid of 2 gives
	/// ceil(2.5) times 2, which is 6, while -5 gives -4.
	/// </summary>
	public static Vector2 ByGrid(Vector2 value, Vector2 grid)
	{
		return new Vector2 (Mathf.Ceil (value.x / grid.x) * grid.x, Mathf.Ceil (value.y / grid.y) * grid.y);
	}

	/*For the Mesh we need to just compute the tringles on map start, 
	 * as we never will modify our map after it had been build, 
	 * so we can be safe with our performance and compute triangles in a cycle*/
	public static void GenerateTriangles(int width, int height, out int[] triangles)
	{
		// Each cell needs two triangles of three indices: width 3 and height 2 give 2 cells and 12
		// entries, and a width or height of 1 gives an empty array.
		triangles = new int[(width - 1) * (height - 1) * 3 * 2];	//w x h x 2 triangles x 3 vertexes
		int triangleCursor = -1;		//each itheration, and each triangle we need to add 6 floats, so keep track on cursor in each loop
		for (int z = 0; z < height - 1; z++)
		{
			for (int x = 0; x < width - 1; x++)
			{
				//the key is to consider now, that each vertex is consist of 4 points by it's x, 
				//so to get our cursor, we need size of 4 points 
				int next = z * width * 4 + x * 4;
				// Each cell owns four vertices of its own, with rows spaced width cells apart, so
				// the vertex buffer must follow that layout. Cell 1 of row 0 uses vertices 4 to 7,
				// as 4,5,6 and 5,7,6.
				triangles[++triangleCursor] = next;
				triangles[++triangleCursor] = next + 1;
				triangles[++triangleCursor] = next + 2;
				
				triangles[++triangleCursor] = next + 1;
				triangles[++triangleCursor] = next + 3;
				triangles[++triangleCursor] = next + 2;
			}
		}
	}
	
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
        
		private Quaternion _rotation;
		private Vector3 _eulerAngles;
		private Vector3 _extents;
		
		public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
		{
			this.center = center;
			this.size = size;
			_rotation = rotation;
			_eulerAngles = rotation.eulerAngles;
			// Extents is set only in the constructors, so assigning the public size field later
			// leaves unchanged the half-size that Contains and GetPoints use.
			_extents = this.size / 2f;
		}
		
		public Bounds(Vector3 center, Vector3 size, Vector3 eulerAngles)
		{
			this.center = center;
			this.size = size;
			_rotation = Quaternion.Euler(eulerAngles);
			_eulerAngles = eulerAngles;
			_extents = this.size / 2f;
		}


		public Quaternion rotation
		{
			get { return _rotation; }
			private set { _rotation = value; }
		}
		
		public Vector3 eulerAngles
		{
			get { return _eulerAngles; }
			private set { _eulerAngles = value; }
		}
		
		public Vector3 extents
		{
			get { return _extents; }
			private set { _extents = value; }
		}
		
		public void Rotate(Quaternion newRotation)
		{
			rotation = rotation * newRotation;
			eulerAngles = rotation.eulerAngles;
		}
		
		public void Rotate(Vector3 eulerAngles)
		{
			this.eulerAngles += eulerAngles;
            rotation = Quaternion.Euler(this.eulerAngles);
		}
		
		public bool Contains(Vector3 point)
		{
			// Moves the point into the box's frame, so an axis-aligned test against plus or minus
			// extents is enough. Faces count as inside: with size 2 and no rotation, the point (1,
			// 0, 0) is contained.
			var rotatedVector = Quaternion.Inverse(rotation) * (point - center);
			
            return rotatedVector.x <= extents.x && rotatedVector.y <= extents.y && rotatedVector.z <= extents.z &&
               rotatedVector.x >= -extents.x && rotatedVector.y >= -extents.y && rotatedVector.z >= -extents.z;
		}
		
		/// <summary>
		/// Reports overlap only when one of the twelve sampled points of either box lies inside the
		/// other, checking this box's points first.
		/// </summary>
		public bool Contains(Bounds bounds)
		{
			var points = GetPoints();
            if (points.Any(bounds.Contains))
                return true;

            points = bounds.GetPoints();
            return points.Any(Contains);
        }

        public bool Contains(Bounds bounds, Bounds prevBounds)
        {
            return Contains(bounds);
        }

        public Vector3[] GetPoints()
        {
            // Holds the eight corners plus four points at mid-height on the vertical edges, built
            // in local space and then rotated and offset by center.
            var points = new Vector3[12];

            points[0] = -extents;
            points[1] = new Vector3(extents.x, -extents.y, extents.z);
            points[2] = new Vector3(-extents.x, -extents.y, extents.z);
            points[3] = new Vector3(extents.x, -extents.y, -extents.z);
            points[4] = extents;
            points[5] = new Vector3(-extents.x, extents.y, -extents.z);
            points[6] = new Vector3(-extents.x, extents.y, extents.z);
            points[7] = new Vector3(extents.x, extents.y, -extents.z);
            points[8] = new Vector3(extents.x, 0, extents.z);
            points[9] = new Vector3(-extents.x, 0, -extents.z);
            points[10] = new Vector3(-extents.x, 0, extents.z);
            points[11] = new Vector3(extents.x, 0, -extents.z);

            for (var i = 0; i < 12; ++i)
                points[i] = center + rotation * points[i];

            return points;
        }

        public Vector3 GetForwardPoint(Vector3 side)
        {
            var point = new Vector3(0f, 0f, extents.z) + side;
            return center + rotation*point;
        }

        public Vector3 GetForwardPointRight()
        {
            return GetForwardPoint(new Vector3(extents.x, 0f, 0f));
        }

        public Vector3 GetForwardPointLeft()
        {
            return GetForwardPoint(new Vector3(-extents.x, 0f, 0f));
        }

        public Vector3 GetBackPoint(Vector3 side)
        {
            // The side is subtracted, so the right-hand helper passes negative x to land on +x,
            // the same side as GetForwardPointRight.
            var point = new Vector3(0f, 0f, -extents.z) - side;
            return center + rotation * point;
        }

        public Vector3 GetBackPointRight()
        {
            return GetBackPoint(new Vector3(-extents.x, 0f, 0f));
        }

        public Vector3 GetBackPointLeft()
        {
            return GetBackPoint(new Vector3(extents.x, 0f, 0f));
        }


        public bool IsBack(Bounds current, Bounds before, bool debug = false)
        {
            var collisionPoint = Vector3.zero;
            bool fromRight;
            return IsBack(current, before, out fromRight, out collisionPoint, debug);
        }

        public bool IsBack(Bounds current, Bounds before, out Vector3 collisionPoint, bool debug = false)
        {
            bool fromRight;
            return IsBack(current, before, out fromRight, out collisionPoint, debug);
        }

        public bool IsBack(Bounds current, Bounds before, out bool fromRight, bool debug = false)
        {
            var collisionPoint = Vector3.zero;
            return IsBack(current, before, out fromRight, out collisionPoint, debug);
        }

        public bool IsBack(Bounds current, Bounds before, out bool fromRight, out Vector3 collisionPoint, bool debug = false)
        {
            /*
             * Мы имеем передний прямоугольник текущего боунда и про запас грани следующих нам положений: сместились ы за спину объекта
             * и проект. грани от предыдущего конкретно перешли в грани текущие, не сместившись при этом из за всех сторон объекта.
             */
            fromRight = true;
            if (before.center.z > current.center.z)
            {
                fromRight = false;
            }
            // The plane normal is the world x axis, not the box's, and the plane passes through
            // this box's front face center.
            var regionPlane = new Plane(new Vector3(1, 0, 0), GetForwardPoint(Vector3.zero));

            if (debug)
            {
                Gizmos.color = Color.green;
                var rightPoint = GetForwardPointRight();
                var leftPoint = GetForwardPointLeft();
                var frontCenter = GetForwardPoint(Vector3.zero);
                Gizmos.DrawCube(frontCenter, Vector3.one);
                Gizmos.DrawCube(rightPoint, Vector3.one);
                Gizmos.DrawCube(leftPoint, Vector3.one);
            }

            // Both corners are tried. When the first crosses, the second is skipped and the point
            // comes from the first; otherwise the point comes from the second call.
            return CheckBack(fromRight, regionPlane, current, before, out collisionPoint, debug) ||
                   CheckBack(!fromRight, regionPlane, current, before, out collisionPoint, debug);
        }

        private bool CheckBack(bool fromRight, Plane plane, Bounds current, Bounds before, out Vector3 collisionPoint, bool debug = false)
        {
/*Этот метод проверяет, по одной из граней*/
            var beforeCorner = fromRight ? before.GetForwardPointLeft() : before.GetForwardPointRight();
            var currentCorner = fromRight ? current.GetForwardPointLeft() : current.GetForwardPointRight();
            // Ray normalizes the direction, so rayDistance is in world units and comparable to
            // distance.
            var ray = new Ray(beforeCorner, (currentCorner - beforeCorner));

            var distance = Vector3.Distance(beforeCorner, currentCorner);
            if (debug)
            {
                Gizmos.color = fromRight ? Color.red : Color.blue;
                Gizmos.DrawLine(beforeCorner, currentCorner);
            }

            collisionPoint = beforeCorner;
            float rayDistance;
            // False when the corner did not move, or moves parallel to or away from the plane;
            // collisionPoint then stays at the earlier corner.
            if (!plane.Raycast(ray, out rayDistance))
            {
                return false;
            }
            collisionPoint = ray.GetPoint(rayDistance);
            // A crossing counts only within the move: with the plane at x 5, a corner moving from
            // x 3 to 6 gives 2 against 3, true, while one moving from 3 to 4 gives 2 against 1,
            // false.
            var isCollide = rayDistance <= distance;
            if (isCollide && debug)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere(collisionPoint, 1);
            }
            return isCollide;
        }
    }
}
