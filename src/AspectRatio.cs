using UnityEngine;

/// <summary>
/// Reduces a screen size to its aspect ratio: 1280x720 gives (16, 9), 1024x768 gives (4, 3).
/// </summary>
public class AspectRatio {

	public static Vector2 GetAspectRatio(int x, int y, bool debug)
	{
		// greatest common divisor of both sides
		int a = x;
		int b = y;
		while(b != 0)
		{
			int t = a % b;
			a = b;
			b = t;
		}
		Vector2 ratio = new Vector2(x / a, y / a);
		if(debug)
		{
			Debug.Log("AspectRatio: " + x + "x" + y + " is " + ratio);
		}
		return ratio;
	}
}
