using UnityEngine;

// Does the Unity player's part for scene 0: makes the object that holds Startup, runs frames until the
// game asks for the next level, and says which.
public static class Program
{
	public static int Main()
	{
		Host.Reset(true);
		new GameObject("Startup").AddComponent<Startup>();
		for (int frame = 0; frame < 600 && Host.levelRequested < 0; frame++) Host.Frame();
		if (Host.levelRequested < 0)
		{
			Debug.LogError("No level was asked for.");
			return 1;
		}
		System.Console.WriteLine("The game asked for level " + Host.levelRequested + ".");
		return 0;
	}
}
