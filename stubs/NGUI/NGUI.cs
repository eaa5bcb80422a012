// Stand-in for the NGUI interface kit, written for this project's scripts: widgets keep the
// state that the scripts set and the host shows; a tween plays while it is enabled.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	bool state = true;
	/// <summary>As NGUI reads it: false also while the button behaviour itself is disabled.</summary>
	public bool isEnabled { get { return enabled && state; } set { state = value; } }
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

/// <summary>A touch stick; the host's stick command sets its position (-1 to 1 on each axis).</summary>
public class UIJoystick : MonoBehaviour
{
	public Vector2 position;
}

public class UITweener : MonoBehaviour { }
public class TweenPosition : UITweener { }
public class TweenRotation : UITweener { }
/// <summary>Scales its object from "from" to "to" over duration while enabled, then stops.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public float duration = 1f;
	float factor;

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		transform.localScale = Vector3.Lerp(from, to, factor);
		if (factor >= 1f) enabled = false;
	}
}
public class TweenAlpha : UITweener { }
