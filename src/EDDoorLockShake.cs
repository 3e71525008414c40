using UnityEngine;



/// <summary>
/// EDDoorLockShake
/// 
/// UI - 扉 - 鍵
/// 
/// </summary>
public class EDDoorLockShake : MonoBehaviour {
	
	
	
	/// <summary>
	/// Left unused beyond looping; the tween has no end.
	/// </summary>
	private	TweenPosition	twpObj;				//! トゥイーン

	
	
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){
		
		twpObj			= gameObject.GetComponent<TweenPosition>();
		// Set replaces any existing onFinished delegates, so this is the only handler.
		EventDelegate.Set(twpObj.onFinished, onFinishTweenPosition);
		
	}
	
	
	
	/// <summary>
	/// とぅいーん終わり
	/// </summary>
	private void onFinishTweenPosition(){
		// Rewinding on finish keeps the shake looping while the object is active.
		twpObj.ResetToBeginning();
	}
	
}
