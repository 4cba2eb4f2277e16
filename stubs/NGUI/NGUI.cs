// Stand-in for the NGUI plug-in's widgets: nothing is drawn. A click reaches a widget as the
// OnClick message, as NGUI's UICamera sends it.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite;
	public Action onClick;

	/// <summary>A click runs onClick only while the button is enabled.</summary>
	void OnClick()
	{
		if (isEnabled && onClick != null)
			onClick();
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	void OnClick()
	{
		value = !value;
	}
}

public class UIProgressBar : MonoBehaviour
{
	float current;
	/// <summary>Run when a user slides the bar.</summary>
	public Action onChange;

	public float value {
		get { return current; }
		set { current = Mathf.Clamp01(value); }
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1;
	/// <summary>0 at the start of the tween, 1 at its end.</summary>
	public float tweenFactor;
	int direction;

	public void Play() { direction = 1; }
	public void PlayReverse() { direction = -1; }

	void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * Time.deltaTime / duration);
	}
}
