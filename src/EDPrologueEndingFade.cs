using UnityEngine;



/// <summary>
/// EDPrologueEndingFade
/// 
/// UI - PrologueEnding - Fade
/// 
/// </summary>
public class EDPrologueEndingFade : MonoBehaviour {




	private GameObject		goPanel;



	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){
		// Cached once; if MainPanel appears later, both fade calls hit null.
		goPanel	= GameObject.FindGameObjectWithTag("MainPanel");
	}
	
	
	
	/// <summary>
	/// ぷろろーぐ えんでぃんぐ ふぇいど（こかんとり付随）
	/// </summary>
	public void setPEFade1(){
		goPanel.SendMessage("setPrologueEnding1");
	}
	
	/// <summary>
	/// Second fade stage, called after setPEFade1 in the prologue ending.
	/// </summary>
	public void setPEFade2(){
		goPanel.SendMessage("setPrologueEnding2");
	}
	
	

}
