using UnityEngine;



/// <summary>
/// EDDeadCutIn
/// 
/// UI - 死亡カットイン
/// 
/// </summary>
public class EDDeadCutIn : MonoBehaviour {
	
	
	
	private	TweenPosition	twpObj;				//! トゥイーン
	private GameObject		goMainPanel;
	
	
	
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){

		twpObj			= gameObject.GetComponent<TweenPosition>();
		goMainPanel		= GameObject.FindGameObjectWithTag("MainPanel");

	}
	
	
	
	/// <summary>
	/// カットイン演出終了
	/// </summary>
	public void	setCutInEnd(){
		// The panel is notified before this object is destroyed, so the handler runs while the
		// cut-in still exists.
		goMainPanel.SendMessage("ctrlDeadCutInEnd");
		Destroy(gameObject);
	}
	
}
