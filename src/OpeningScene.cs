/*
 * Plays the opening sequence: a prologue that ends on a button press or after 17 seconds, then a
 * character roll, four timed text effects and a final AllBlood object before handing over to
 * TopScene. Awake creates the prologue and passes ctrlPrologueSkip to setBm, and Start's timer
 * calls the same method, so both paths meet there. The bPrologueEnd flag lets the skip branch run
 * once, starting the fade overlay and the scPrologueSkip coroutine. The coroutine drives
 * everything after that with waits, reusing goTextEffect for each effect and listObjPrologue for
 * the scene objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpeningScene : MonoBehaviour
{
	GameObject		goMng;
	AppMng 			gcAppMng;
	PPMng 			gcPPMng;
	AdsMng			gcAdsMng;
		
	bool			bPrologueEnd;
	List<MyObjDataType>	listObjPrologue = new List<MyObjDataType>();	
	GameObject		goFadeInOut;
	GameObject		goTextEffect;
	
	void Awake()
	{
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcAppMng = goMng.GetComponent<AppMng>();	
		gcPPMng = goMng.GetComponent<PPMng>();
		gcAdsMng = goMng.GetComponent<AdsMng>();
		gcAppMng.strNowSceneName = "OpeningScene";
		gcAppMng.getMainPanelScript();

		MySystem.MyClass.addMODT( ref listObjPrologue, "Prologue", "Opening/Prologue", false, false, false, false, false );
		MySystem.MyClass.setParrent( ref listObjPrologue, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		MySystem.MyClass.setBm( ref listObjPrologue, "ctrlPrologueSkip", EnBtnTarget.MainPanel, null, false );
	}
	
	IEnumerator Start ()
	{		
		// Automatic end of the prologue; if the player already skipped, bPrologueEnd turns this
		// into a no-op.
		yield return new WaitForSeconds(17f);

		if ( !bPrologueEnd )
			ctrlPrologueSkip();
	}

	public void ctrlPrologueSkip()
	{
		if ( !bPrologueEnd )
		{
			// Set before anything else, so further presses during the fade start neither a second
			// overlay nor a second coroutine.
			bPrologueEnd = true;
	
			goFadeInOut = MySystem.MyClass.setInstantiate( "GameScene/Common/GameClearFadeInOut" );
			// Disabling the overlay's collider keeps it from taking clicks meant for the objects
			// beneath it.
			goFadeInOut.GetComponent<BoxCollider>().enabled = false;
			
			MySystem.MyClass.setParrent( ref goFadeInOut, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
			
			// Started by name, so StopCoroutine("scPrologueSkip") can halt it.
			StartCoroutine( "scPrologueSkip" );
		}
	}
	
	IEnumerator scPrologueSkip()
	{
		// Timeline after a skip: 1.1 s, CharaRool, 1.5 s, then three effects at 1.2 s shown plus
		// 1.5 s gap, the fourth at 1.2 s, AllBlood, 3 s; 1.1+1.5+3×2.7+1.2+3 = 14.9 s until the
		// scene move.
		float fEffectTime = 1.2f;
		float fEffectWaitTime = 1.5f;
		
		yield return new WaitForSeconds(1.1f);

		chgBgm( "bgm04" );
		// Clears objects tagged for removal and frees assets before the character roll is loaded.
		MySystem.MyClass.setDestroyTargetTag( "DestroySceneChange" );		
		Resources.UnloadUnusedAssets();					
		
		MySystem.MyClass.addMODT( ref listObjPrologue, "CharaRool", "Opening/CharaRool", false, false, false, false, false );
		MySystem.MyClass.setParrent( ref listObjPrologue, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		// CharaRool's button calls AppMng's setMoveScene with "TopScene", so the rest of the
		// sequence can be cut short from there.
		MySystem.MyClass.setBm( ref listObjPrologue, "setMoveScene", EnBtnTarget.Manager, new string[]{ "TopScene" }, false );

		yield return new WaitForSeconds(1.5f);
		
	    goTextEffect = MySystem.MyClass.setInstantiate( "Opening/Effect1" );
		MySystem.MyClass.setParrent( ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		yield return new WaitForSeconds(fEffectTime);
		destroyTextEffect();
		yield return new WaitForSeconds(fEffectWaitTime);
		
	    goTextEffect = MySystem.MyClass.setInstantiate( "Opening/Effect2" );
		MySystem.MyClass.setParrent( ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		yield return new WaitForSeconds(fEffectTime);
		destroyTextEffect();
		yield return new WaitForSeconds(fEffectWaitTime);
		
	    goTextEffect = MySystem.MyClass.setInstantiate( "Opening/Effect3" );
		MySystem.MyClass.setParrent( ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		yield return new WaitForSeconds(fEffectTime);
		destroyTextEffect();
		yield return new WaitForSeconds(fEffectWaitTime);
		
	    goTextEffect = MySystem.MyClass.setInstantiate( "Opening/Effect4" );
		MySystem.MyClass.setParrent( ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		// The fourth effect is not passed to destroyTextEffect, so it stays on screen when the
		// prologue objects are torn down below.
		yield return new WaitForSeconds(fEffectTime);
		
		// Destroys every listed object and replaces the list, so AllBlood becomes its only entry.
		destroyPrologue();
		
		MySystem.MyClass.addMODT( ref listObjPrologue, "AllBlood", "Opening/AllBlood", false, false, false, false, false );
		MySystem.MyClass.setParrent( ref listObjPrologue, ref gcAppMng.goMainPanel, new Vector3(1,1,1), new Vector3(0,0,0) );
		
		yield return new WaitForSeconds(3f);
		
		gcAppMng.setMoveScene( "TopScene" );
	}
	
	//Texteffect破棄
	public void destroyTextEffect()
	{
		// Destroy takes effect at the end of the frame; clearing the field lets the next effect be
		// assigned without holding the old one.
		Destroy( goTextEffect );
		goTextEffect = null;
	}
	
	//プロローグの破棄
	public void destroyPrologue()
	{
		// Destroys each entry's goObj; the struct entries themselves are dropped when the list is
		// replaced.
		for ( int ii=0; ii<listObjPrologue.Count; ii++ )
		{
			Destroy( listObjPrologue[ii].goObj );
		}
		
		listObjPrologue = new List<MyObjDataType>();
		
		Resources.UnloadUnusedAssets();		
	}
	
	//BGM再生
	public void chgBgm( string strBgm )
	{
		// Needs an AudioSource on this same GameObject; the clip is loaded from
		// Resources/Audio/<name> and replaces whatever was playing.
		AudioSource audioSource = this.gameObject.GetComponent<AudioSource>();
	    audioSource.clip = Resources.Load("Audio/" + strBgm) as AudioClip;
	    audioSource.Play();
	}	
		
	//メモリの解放
	public void memRelease()
	{		
		// Drops references without destroying anything; resetting bPrologueEnd means
		// ctrlPrologueSkip would run its skip branch again.
		listObjPrologue = null;
		bPrologueEnd = false;
		goFadeInOut = null;
		goTextEffect = null;
		
		gcPPMng = null;
		gcAdsMng = null;
		gcAppMng = null;
		goMng = null;
	}
}
