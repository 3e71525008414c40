/*
 * Shows or hides this object's UISprite by toggling only the component's enabled flag, leaving the
 * GameObject active.
 */
using UnityEngine;

public class EDUISSetActive : MonoBehaviour
{
	private UISprite	uisObj;							// UISpriteポインタ格納

	// Use this for initialization
	private void Awake()
	{
		uisObj = gameObject.GetComponent<UISprite>();
	}
    
    // UISpriteをアクティブに
    public void setUISpriteActive()
    {
		uisObj.enabled = true;
    }
    
    // UISpriteをアクティブにしない
    public void setUISpriteNonActive()
    {
		uisObj.enabled = false;
    }
}
