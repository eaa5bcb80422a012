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
	float current;
	/// <summary>Kept within 0 to 1, as NGUI keeps it.</summary>
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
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

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;

	/// <summary>How far the tween has come (0 to 1) after this frame; at 1 it switches itself off. As
	/// NGUI's tweens do by default, it ignores the time scale.</summary>
	protected float Advance()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Engine.FrameTime / duration) : 1f;
		if (factor >= 1f) enabled = false;
		return factor;
	}
}
/// <summary>Moves its object from "from" to "to" over duration while enabled, then stops.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;
	void Update() { transform.localPosition = Vector3.Lerp(from, to, Advance()); }
}
public class TweenRotation : UITweener { }
/// <summary>Scales its object from "from" to "to" over duration while enabled, then stops.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	void Update() { transform.localScale = Vector3.Lerp(from, to, Advance()); }
}
public class TweenAlpha : UITweener { }
