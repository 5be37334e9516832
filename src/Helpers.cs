/*
 * Vector3 extensions: magnitude clamping, both as a copy and in place, and angle and distance
 * measured on the XZ plane with height ignored.
 */
using UnityEngine;

public static class Helpers {
	public static Vector3 Clamped (this Vector3 vector, float magnitude)
	{
		// A negative limit means no clamp. Otherwise, a vector of length 5 limited to 3 keeps its
		// direction and becomes length 3.
		if (magnitude < 0f)
		{
			return vector;
		}

		if(vector.magnitude > magnitude)
		{
			return vector.normalized * magnitude;
		}
		return vector;
	}

	public static void Clamp (ref this Vector3 vector, float magnitude)
	{
		if (magnitude < 0f)
		{
			return;
		}
		
		if(vector.magnitude > magnitude)
		{
			vector = vector.normalized * magnitude;
		}
	}

	public static float PlaneAngle (this Vector3 from, Vector3 to)
	{
		Vector2 v1 = new Vector2(from.x,from.z);
		Vector2 v2 = new Vector2 (to.x, to.z);
		return Vector2.Angle (v1, v2);
	}

	public static float PlaneDistance (this Vector3 from, Vector3 to)
	{
		Vector2 v1 = new Vector2(from.x,from.z);
		Vector2 v2 = new Vector2 (to.x, to.z);
		return Vector2.Distance (v1, v2);
	}

}
