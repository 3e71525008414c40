using UnityEngine;
using System.Collections;



/// <summary>
/// EDAudioSource
/// 
/// UI - オーディオソースエフェクト
/// 
/// </summary>
public class EDAudioSource : MonoBehaviour {
	
	
	
	private	AudioSource		asObj;				//! アスオブジェクト

	/// <summary>
	/// Delay in seconds before the first blood sound plays, 0.7 s after the call.
	/// </summary>
	private	float			fWSPEBlood1		= 0.7f;
	/// <summary>
	/// Shorter 0.2 s delay used for the other blood sounds.
	/// </summary>
	private	float			fWSPEBloodEtc	= 0.2f;
	
	
	
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){
		asObj	= gameObject.GetComponent<AudioSource>();
	}
	
	
	
	/// <summary>
	/// さうんど・ぷれいやー
	/// </summary>
	public void setPlay(){
		asObj.Play();
	}
	
	
	
	/// <summary>
	/// さうんど・ぷれいやー（PrologueEnding = Blood 制御用）
	/// </summary>
	public void setPlayPEBlood1(){
		// Started by name, so StopCoroutine with the same string can cancel it; a second call
		// queues another delayed Play.
		StartCoroutine("scPlayPEBlood1");
	}
	private IEnumerator scPlayPEBlood1(){
		yield return new WaitForSeconds(fWSPEBlood1);
		asObj.Play();
	}
	
	
	
	/// <summary>
	/// さうんど・ぷれいやー（PrologueEnding = Blood それ以外 制御用）
	/// </summary>
	public void setPlayPEBloodEtc(){
		StartCoroutine("scPlayPEBloodEtc");
	}
	private IEnumerator scPlayPEBloodEtc(){
		yield return new WaitForSeconds(fWSPEBloodEtc);
		asObj.Play();
	}
	
	
	
	/// <summary>
	/// さうんど・すとっぷ
	/// </summary>
	public void setSetop(){
		// Stop also halts a clip already playing, but a pending delayed Play still fires
		// afterwards.
		asObj.Stop();
	}
	
}
