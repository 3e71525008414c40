/*
 * Shows a short intermediate scene that waits fWaitSecound seconds, then loads whatever scene
 * AppMng holds in strMoveSceneName, or TopScene when that is null.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
	GameObject		goMng;
	AppMng 			gcAppMng;
	AdsMng			gcAdsMng;
	/// <summary>
	/// Set in the Inspector; it is the only delay before the next scene loads.
	/// </summary>
	[SerializeField]				float		fWaitSecound;
			
	void Awake()
	{
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcAppMng = goMng.GetComponent<AppMng>();	
		gcAdsMng = goMng.GetComponent<AdsMng>();
		gcAdsMng.setImIconView( false );
		gcAppMng.strNowSceneName = "LoadScene";
		gcAppMng.getMainPanelScript();
	}
	
	IEnumerator Start ()
	{		
		yield return new WaitForSeconds(fWaitSecound);
		// Only null selects the TopScene fallback; any other value, including an empty string,
		// goes straight to LoadLevel.
		if (gcAppMng.strMoveSceneName != null)
		{
			Application.LoadLevel(gcAppMng.strMoveSceneName);
		} else {
			Application.LoadLevel("TopScene");
		}
	}
}
