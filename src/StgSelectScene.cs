/*
 * Builds the stage-select screen by instantiating one prefab per stage, up to AppMng's iMaxStgNum,
 * and placing it on the main panel at a fixed slot. Unlocked stages get their own StgN prefab; the
 * rest get a shared Lock prefab.
 */
using UnityEngine;

public class StgSelectScene : MonoBehaviour
{
	GameObject		goMng;
	AppMng 			gcAppMng;
	AdsMng 			gcAdsMng;
	/// <summary>
	/// Eight slots, 80 units apart from y=260 down to y=-300; iMaxStgNum must not exceed this
	/// array's length, since Start indexes it by stage.
	/// </summary>
	[SerializeField]		Vector3[]	v3ArrStgPos = new Vector3[]{
			new Vector3(0,260,0),
			new Vector3(0,180,0),
			new Vector3(0,100,0),
			new Vector3(0,20,0),
			new Vector3(0,-60,0),
			new Vector3(0,-140,0),
			new Vector3(0,-220,0),
			new Vector3(0,-300,0)
		};

	void Awake()
	{
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcAppMng = goMng.GetComponent<AppMng>();
		gcAdsMng = goMng.GetComponent<AdsMng>();
		gcAdsMng.setImIconView( false );
		gcAppMng.strNowSceneName = "StgSelectScene";
		gcAppMng.getMainPanelScript();
	}
	
	void Start()
	{
		for( int ii=0; ii<gcAppMng.iMaxStgNum; ii++ )
		{
			// Stage 1 is always open; stage ii+1 opens once iPPClearStgNum reaches ii. With
			// iPPClearStgNum = 2, ii = 0..2 load Stg1 to Stg3 and ii = 3 onward load Lock.
			if ( ii == 0 || ii <= gcAppMng.iPPClearStgNum )
			{
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate( "StgSelectScene/Stg" + (ii + 1).ToString() );					
			} else {
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate( "StgSelectScene/Lock" );			
			}
			MySystem.MyClass.setParrent( ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3( 1, 1, 1 ), v3ArrStgPos[ii] );	
			// goTmp is shared scratch on AppMng, cleared after each placement so it holds no stage
			// object once the loop ends.
			gcAppMng.goTmp = null;
		}
	}
	
	//メモリの解放
	public void memRelease()
	{
		v3ArrStgPos = null;
		
		gcAdsMng = null;
		gcAppMng = null;
		goMng = null;
	}
}
