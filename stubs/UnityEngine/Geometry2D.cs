// Stand-in for the Box2D shape tests under Unity's Physics2D: circles and turned boxes against points, circles, boxes and rays.
using System;

namespace UnityEngine
{
	internal static class Geometry
	{
		private static Vector2 Rotate(Vector2 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad;
			float c = (float)Math.Cos(r);
			float s = (float)Math.Sin(r);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		internal static bool Overlaps(Collider2D col, Vector2 point, float radius)
		{
			Vector2 c;
			float r;
			Vector2 h;
			float a;
			col.WorldShape(out c, out r, out h, out a);
			if (r > 0f)
				return (point - c).sqrMagnitude <= (r + radius) * (r + radius);
			Vector2 local = a == 0f ? point - c : Rotate(point - c, -a);
			if (radius <= 0f)
				return Math.Abs(local.x) <= h.x && Math.Abs(local.y) <= h.y;
			Vector2 nearest = new Vector2(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y));
			return (local - nearest).sqrMagnitude <= radius * radius;
		}

		internal static bool Overlaps(Collider2D first, Collider2D second)
		{
			Vector2 c1;
			float r1;
			Vector2 h1;
			float a1;
			first.WorldShape(out c1, out r1, out h1, out a1);
			Vector2 c2;
			float r2;
			Vector2 h2;
			float a2;
			second.WorldShape(out c2, out r2, out h2, out a2);
			if (r1 > 0f)
				return Overlaps(second, c1, r1);
			if (r2 > 0f)
				return Overlaps(first, c2, r2);
			Vector2 d = c2 - c1;
			if (a1 == 0f && a2 == 0f)
				return Math.Abs(d.x) <= h1.x + h2.x && Math.Abs(d.y) <= h1.y + h2.y;
			Vector2 x1 = Rotate(Vector2.right, a1);
			Vector2 y1 = Rotate(Vector2.up, a1);
			Vector2 x2 = Rotate(Vector2.right, a2);
			Vector2 y2 = Rotate(Vector2.up, a2);
			Vector2[] axes = { x1, y1, x2, y2 };
			foreach (Vector2 axis in axes)
			{
				float p1 = h1.x * Math.Abs(Vector2.Dot(x1, axis)) + h1.y * Math.Abs(Vector2.Dot(y1, axis));
				float p2 = h2.x * Math.Abs(Vector2.Dot(x2, axis)) + h2.y * Math.Abs(Vector2.Dot(y2, axis));
				if (Math.Abs(Vector2.Dot(d, axis)) > p1 + p2)
					return false;
			}
			return true;
		}

		// The shortest move that takes the first collider out of the second, and whether they overlap.
		internal static bool Separate(Collider2D first, Collider2D second, out Vector2 push)
		{
			push = Vector2.zero;
			Vector2 c1;
			float r1;
			Vector2 h1;
			float a1;
			first.WorldShape(out c1, out r1, out h1, out a1);
			Vector2 c2;
			float r2;
			Vector2 h2;
			float a2;
			second.WorldShape(out c2, out r2, out h2, out a2);
			if (r1 > 0f && r2 > 0f)
			{
				Vector2 d = c1 - c2;
				float dist = d.magnitude;
				if (dist >= r1 + r2)
					return false;
				push = (dist > 0f ? d / dist : Vector2.up) * (r1 + r2 - dist);
				return true;
			}
			if (r1 <= 0f && r2 > 0f)
			{
				bool hit = Separate(second, first, out push);
				push = -push;
				return hit;
			}
			Vector2 local = Rotate(c1 - c2, -a2);
			Vector2 n;
			if (r1 > 0f && (Math.Abs(local.x) > h2.x || Math.Abs(local.y) > h2.y))
			{
				Vector2 off = local - new Vector2(Mathf.Clamp(local.x, -h2.x, h2.x), Mathf.Clamp(local.y, -h2.y, h2.y));
				float dist = off.magnitude;
				if (dist >= r1)
					return false;
				n = off / dist * (r1 - dist);
			}
			else
			{
				Vector2 e = r1 > 0f ? new Vector2(r1, r1) : Extents(h1, a1 - a2);
				float px = h2.x + e.x - Math.Abs(local.x);
				float py = h2.y + e.y - Math.Abs(local.y);
				if (px <= 0f || py <= 0f)
					return false;
				n = px < py ? new Vector2(local.x < 0f ? -px : px, 0f) : new Vector2(0f, local.y < 0f ? -py : py);
			}
			push = a2 == 0f ? n : Rotate(n, a2);
			return true;
		}

		private static Vector2 Extents(Vector2 half, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad;
			float c = Math.Abs((float)Math.Cos(r));
			float s = Math.Abs((float)Math.Sin(r));
			return new Vector2(half.x * c + half.y * s, half.x * s + half.y * c);
		}

		// A ray from origin along the unit direction dir, up to maxDistance: the distance t of the first contact and the surface normal there.
		internal static bool Ray(Collider2D col, Vector2 origin, Vector2 dir, float maxDistance, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = -dir;
			Vector2 c;
			float r;
			Vector2 h;
			float a;
			col.WorldShape(out c, out r, out h, out a);
			if (r > 0f)
			{
				Vector2 m = origin - c;
				float cc = Vector2.Dot(m, m) - r * r;
				if (cc <= 0f)
					return true;
				float b = Vector2.Dot(m, dir);
				if (b > 0f)
					return false;
				float disc = b * b - cc;
				if (disc < 0f)
					return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t > maxDistance)
					return false;
				normal = (origin + dir * t - c).normalized;
				return true;
			}
			Vector2 o = Rotate(origin - c, -a);
			Vector2 d = Rotate(dir, -a);
			if (Math.Abs(o.x) <= h.x && Math.Abs(o.y) <= h.y)
				return true;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			Vector2 n = Vector2.zero;
			for (int i = 0; i < 2; i++)
			{
				float oi = i == 0 ? o.x : o.y;
				float di = i == 0 ? d.x : d.y;
				float hi = i == 0 ? h.x : h.y;
				if (Math.Abs(di) < 1E-09f)
				{
					if (oi < -hi || oi > hi)
						return false;
					continue;
				}
				float t1 = (-hi - oi) / di;
				float t2 = (hi - oi) / di;
				float sign = -1f;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
					sign = 1f;
				}
				if (t1 > tMin)
				{
					tMin = t1;
					n = i == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
				}
				if (t2 < tMax)
					tMax = t2;
				if (tMin > tMax)
					return false;
			}
			if (tMin < 0f || tMin > maxDistance)
				return false;
			t = tMin;
			normal = Rotate(n, a);
			return true;
		}
	}
}
