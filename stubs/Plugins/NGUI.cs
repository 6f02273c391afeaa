// Stand-in for the NGUI toolkit: the widgets keep their values; NGUITools activates, plays and adds children.
using System;
using UnityEngine;

public static class NGUITools
{
	// Switching off turns off the object alone; switching on turns it on, and its children (by the same rule)
	// only when none of them is on, so parts a script hid stay hidden.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
		if (!state) return;
		foreach (Transform child in go.transform) if (child.gameObject.activeSelf) return;
		foreach (Transform child in go.transform) SetActive(child.gameObject, true);
	}

	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null) return null;
		Debug.Log("NGUI sound " + clip.name);
		return null;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

public class UIRect : MonoBehaviour { }
public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
}
public class UIBasicSprite : UIWidget { }
public class UISprite : UIBasicSprite { }
public class UITexture : UIBasicSprite { }
public class UILabel : UIWidget
{
	public string text = "";
}
public class UIWidgetContainer : MonoBehaviour { }
public class UIButtonColor : UIWidgetContainer { }
public class UIButton : UIButtonColor
{
	public bool isEnabled = true;
}
public class UIProgressBar : UIWidgetContainer
{
	public float value = 1f;
}
public class UISlider : UIProgressBar { }
public class UIToggle : UIWidgetContainer
{
	public bool value;
}
public class UIGrid : UIWidgetContainer
{
	public float cellHeight = 200f;
	// Lays the active children out in one column.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}
public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}
public class UIInput : MonoBehaviour { }
public class UICenterOnChild : MonoBehaviour
{
	public Action<GameObject> onCenter;
}
