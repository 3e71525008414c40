/*
 * Gives parameterless methods that start, resume, stop, rewind or destroy this object's
 * TweenAlpha. Awake caches the tween, so every method except setDestroy needs that component on
 * the same object.
 */
using UnityEngine;

public class EDTweenAlpha : MonoBehaviour
{
    private TweenAlpha	twaObj;							// 実行するTweenオブジェクトポインタ格納

	// Use this for initialization
	private void Awake ()
    {
		twaObj = gameObject.GetComponent<TweenAlpha> ();
    }
    
    // TweenAlphaを最初から再生
    public void setBeginPlay()
    {
        // Rewinding before enabling makes the fade restart from its first value.
        twaObj.ResetToBeginning();
        twaObj.enabled = true;
    }
    
    // TweenAlphaをオン
    public void setPlay()
    {
        twaObj.enabled = true;
    }
    
    // TweenAlphaをオフ
    public void setStop()
    {
        twaObj.enabled = false;
    }
    
    // オブジェクトを破壊
    public void setDestroy()
    {
        Destroy(gameObject);
    }

    // TweenAlphaを開始位置に戻して再生オフ
    public void setResetOff()
    {
        twaObj.ResetToBeginning();
        twaObj.enabled = false;
    }
}
