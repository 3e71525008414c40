/*
 * Runs the title scene: outside debug mode it removes the debug helpers, then calls
 * setImIconView(true) and AdInterstitial on AdsMng. Update counts elapsed time and moves to
 * OpeningScene after 200 seconds. openHelp and closeHelp show or hide the Inspector-assigned
 * goHelp.
 */
using UnityEngine;

public class TopScene : MonoBehaviour
{
	GameObject		goMng;
	AppMng 			gcAppMng;
	PPMng 			gcPPMng;
	AdsMng 			gcAdsMng;
	[SerializeField]			GameObject	goHelp;
	
	float			fChkIdleTime;
	/// <summary>
	/// Seconds spent in this scene before the automatic move to OpeningScene.
	/// </summary>
	float			fIdleTime = 200f;

	void Awake()
	{
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcAppMng = goMng.GetComponent<AppMng>();
		gcPPMng = goMng.GetComponent<PPMng>();
		gcAdsMng = goMng.GetComponent<AdsMng>();
		gcAppMng.strNowSceneName = "TopScene";
		gcAppMng.getMainPanelScript();
	}
	
	void Start()
	{		
		// The objects named ____Debug and ____Init are kept only when AppMng.bDebug is true.
		if ( !gcAppMng.bDebug )
		{
			Destroy(GameObject.Find( "____Debug" ));
			Destroy(GameObject.Find( "____Init" ));
		}
		gcAdsMng.setImIconView( true );
		gcAdsMng.AdInterstitial();
	}
	
	void Update()
	{
		// Counts seconds since the scene started; nothing in this class resets it, so input does
		// not postpone the move.
		fChkIdleTime += Time.deltaTime;
		if ( fChkIdleTime >= fIdleTime )
		{
			gcAppMng.setMoveScene( "OpeningScene" );
		}
	}
	
	//メモリの解放
	public void memRelease()
	{		
		goHelp = null;
		gcPPMng = null;
		gcAppMng = null;
		goMng = null;
	}
	
	public void openHelp()
	{
		goHelp.SetActive(true);
	}

	public void closeHelp()
	{
		goHelp.SetActive(false);
	}
}
