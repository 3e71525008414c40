using UnityEngine;
using System.Collections;



/// <summary>
/// EDPrologueEndingBloodEnd
/// 
/// UI - PrologueEnding - Blood演出
/// 
/// </summary>
public class EDPrologueEndingBloodEnd : MonoBehaviour {




	/// <summary>
	/// ぷろろーぐ えんでぃんぐ ぶらっど えんど（こかんとり付随）
	/// </summary>
	public void PEBloodEnd(){
		StartCoroutine("scPEBloodEnd");
	}
	IEnumerator scPEBloodEnd(){
		
		// One-second pause so the blood effect finishes before the next stage is prepared.
		yield return new WaitForSeconds(1.0f);

		// Looked up at run time, so a MainPanel created after Awake is still found.
		GameObject goPanel	= GameObject.FindGameObjectWithTag("MainPanel");
		goPanel.SendMessage("setPrologueEnding2Prepara");
		
	}
	
	

}
