using UnityEngine;



/// <summary>
/// EDEncountYuurei
/// 
/// UI - 幽霊遭遇演出
/// 
/// </summary>
public class EDEncountYuurei : MonoBehaviour {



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
	/// 遭遇演出終了
	/// </summary>
	public void	setEnd(){
		// SendMessage fails with an error if no receiver on MainPanel implements
		// ctrlEncountYuureiEnd.
		goMainPanel.SendMessage("ctrlEncountYuureiEnd");
		// Destroying here means setEnd must be called once; the panel lookup happens only in
		// Awake.
		Destroy(gameObject);
	}

}
