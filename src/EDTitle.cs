/*
 * When this object's alpha tween finishes, calls setTitleEnd through SendMessage on the object
 * tagged MainPanel.
 */
using UnityEngine;

public class EDTitle : MonoBehaviour
{
	// Use this for initialization
	private void Awake()
	{
		TweenAlpha	twaObj = gameObject.GetComponent<TweenAlpha>();
        EventDelegate.Set(twaObj.onFinished, onFinishTweenAlpha);	// デリゲート機能追加
    }

    private void onFinishTweenAlpha()
    {
		GameObject goObj = GameObject.FindGameObjectWithTag("MainPanel");
		goObj.SendMessage("setTitleEnd");
    }
}
