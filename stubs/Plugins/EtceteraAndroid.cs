// Stand-in for the Prime31 Etcetera Android plugin: logs what would be shown.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void showToast(string text, bool useShortDuration)
		{
			Debug.Log("Etcetera: toast " + text);
		}
	}
}
