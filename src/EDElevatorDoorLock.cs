using UnityEngine;



/// <summary>
/// EDElevatorDoorLock
/// 
/// UI - Elevator - 扉 - 鍵
/// 
/// </summary>
public class EDElevatorDoorLock : MonoBehaviour {
	
	
	
	private	TweenPosition	twpObj;				//! トゥイーン

	
	
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){
		
		twpObj			= gameObject.GetComponent<TweenPosition>();
		// Set replaces other onFinished handlers, making the shake loop endlessly.
		EventDelegate.Set(twpObj.onFinished, onFinishTweenPosition);
		
	}
	
	
	
	/// <summary>
	/// とぅいーん終わり
	/// </summary>
	private void onFinishTweenPosition(){
		twpObj.ResetToBeginning();
	}
	
}
