using UnityEngine;

/// <summary>
/// The toast window: shows a short message, then hides itself a few seconds after each message.
/// </summary>
public class DalroraToastScript : MonoBehaviour {

	public UILabel msgLabel;
	private float TIME_OUT_DUR = 3f;

	public void SetMsg(string msg)
	{
		Debug.Log(name + " Toast:" + msg);
		msgLabel.text = msg;
		CancelInvoke("Hide");
		Invoke("Hide", TIME_OUT_DUR);
	}

	void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
