/*
 * Rewinds this object's TweenPosition each time it finishes, so the next time the tween is enabled
 * it plays from the start.
 */
using UnityEngine;

public class EDStairDoorLock : MonoBehaviour
{
    private TweenPosition	twpObj;							// 実行するTweenオブジェクトポインタ格納
    
    // Use this for initialization
    private void Awake()
    {
        twpObj = gameObject.GetComponent<TweenPosition>();
        EventDelegate.Set(twpObj.onFinished, onFinishTweenPosition);	// デリゲート機能追加
    }

    private void onFinishTweenPosition()
    {
        twpObj.ResetToBeginning();
    }
}
