// Replacement for the NGUI widgets the scripts use (UISprite, UILabel, UIAtlas, UISpriteAnimation,
// UIRoot), written from the scripts' calls. Art is not drawn: the widgets only hold their state.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIAtlas : MonoBehaviour { }

public class UISpriteAnimation : MonoBehaviour
{
	public int frameIndex;
	public void Reset() { frameIndex = 0; }
}

/// <summary>Keeps its transform scaled to 2 / activeHeight, every frame.</summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }
	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize) return manualHeight;
			return System.Math.Min(System.Math.Max(Screen.height, minimumHeight), maximumHeight);
		}
	}

	void Update()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
