/*
 * Gives parameterless methods that start, resume, stop, rewind or destroy this object's
 * TweenPosition. Awake caches the tween, so every method except setDestroy needs that component on
 * the same object.
 */
using UnityEngine;

public class EDTweenPosition : MonoBehaviour
{
    private TweenPosition	twpObj;							// 実行するTweenオブジェクトポインタ格納

	// Use this for initialization
	private void Awake ()
    {
		twpObj = gameObject.GetComponent<TweenPosition> ();
    }
    
    // TweenPositionを最初から再生
    public void setBeginPlay()
    {
        // Rewinding before enabling makes the move restart from its start position.
        twpObj.ResetToBeginning();
        twpObj.enabled = true;
    }
    
    // TweenPositionをオン
    public void setPlay()
    {
        twpObj.enabled = true;
    }
    
    // TweenPositionをオフ
    public void setStop()
    {
        twpObj.enabled = false;
    }
    
    // TweenPositionを開始位置に戻して再生オフ
    public void setResetOff()
    {
        twpObj.ResetToBeginning();
        twpObj.enabled = false;
    }
    
    // オブジェクトを破壊
    public void setDestroy()
    {
        Destroy(gameObject);
    }
}
