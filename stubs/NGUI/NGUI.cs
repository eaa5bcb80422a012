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
	public bool isEnabled = true;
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
public class TweenScale : UITweener { }
public class TweenAlpha : UITweener { }
