// Stand-in for the Prime31 Etcetera Android plugin: logs what would be shown.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>
		/// useShortDuration is ignored here; the plugin uses it to pick a short or long toast.
		/// </summary>
		public static void showToast(string text, bool useShortDuration)
		{
			Debug.Log("Etcetera: toast " + text);
		}

		public static void showAlert(string title, string message, string button)
		{
			Debug.Log("Etcetera: alert " + title + ": " + message + " [" + button + "]");
		}

		public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath = null)
		{
			Debug.Log("Etcetera: mail to '" + toAddress + "' " + subject + ": " + text + " attachment " + attachmentFilePath);
		}

		public static void shareImageWithNativeShareIntent(string pathToImage, string caption)
		{
			Debug.Log("Etcetera: share image " + pathToImage + " " + caption);
		}

		public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string pathToImage)
		{
			Debug.Log("Etcetera: share " + subject + ": " + text + " image " + pathToImage);
		}
	}
}
