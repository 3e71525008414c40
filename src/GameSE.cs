/*
 * Plays named sound effects through a fixed set of AudioSources assigned in the inspector, and
 * keeps a table, strArrSE, of recently started names so that at most iMaxSESource are tracked as
 * playing together. PlaySE maps a name to its source, records the name with setSEPlayData and then
 * starts the source. When the table is full, the oldest entry is stopped to make room. setSETidy
 * runs before each recording and compacts the table to names whose sources are still playing.
 * Awake must run before any call, since it sizes the table and publishes the instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameSE : MonoBehaviour {
	
	//シングルトンなインスタンスとして保存する
	public static GameSE instance;
	
	/// <summary>
	/// Number of slots in strArrSE, read in Awake, StopAllSE and setSETidy to size the table; it
	/// must be at least one, because setSEPlayData writes to the last slot when no slot is free.
	/// </summary>
	public int iMaxSESource;
	[HideInInspector]
	public string[] strArrSE;
	 
	public AudioSource SEViewChange ;	
	public AudioSource SECommon ;	
	public AudioSource SEOkyou ;	
	public AudioSource SEHikari ;	
	public AudioSource SERoomDoorClose ;	
	public AudioSource SERoomDoorOpen ;	
	public AudioSource SEGeta ;	
	public AudioSource SEChest ;	
	public AudioSource SEChestClose;
	public AudioSource SEStairDoorClose ;	
	public AudioSource SEStairDoorOpen ;	
	public AudioSource SEHyousatsu ;	
	public AudioSource SEPost ;	
	public AudioSource SEDustChute ;	
	public AudioSource SEFireHydrant ;	
	public AudioSource SESakebi ;	
	public AudioSource SEMail ;	
	public AudioSource SEItemGet;
	public AudioSource SEItemChoice;
	public AudioSource SECat ;	
	public AudioSource SEHimei ;	
	public AudioSource SESpanner ;	
	public AudioSource SEHammer ;	
	public AudioSource SESDUnlock1;
	public AudioSource SESDUnlock2;
	public AudioSource SECrack ;	
	public AudioSource SEKabe ;	
	public AudioSource SEDeadLook ;	
	public AudioSource SEBathPlug ;	
	public AudioSource SEBathWater ;	
	public AudioSource SEKeyBreak;
	public AudioSource SEElevatorFall ;	
	public AudioSource SEMonooto ;	
	public AudioSource SEZan ;	
	public AudioSource SEBar ;	
	public AudioSource SELamp ;	
	public AudioSource SEKabin ;	
	public AudioSource SEHati ;	
	public AudioSource SEVeranda ;	
	public AudioSource SEKoe ;	
	public AudioSource SEAshioto ;	
	public AudioSource SENumber;
	public AudioSource SEYuurei ;	
	public AudioSource SEBibiri ;	
	
	/// <summary>
	/// Scratch reference shared by PlaySE, StopSE and setSETidy, so a nested call overwrites it.
	/// </summary>
	private AudioSource asTmp;

	private static Dictionary<string, int> co;
	
	void Awake(){
		instance = this;
		strArrSE = new string[iMaxSESource] ;
	}
	
	/// <summary>
	/// Unknown names, including null or empty ones, fall to default and return null, which callers
	/// treat as nothing to play or stop.
	/// </summary>
	public AudioSource getASTarget(string strSoundName){
		
		switch(strSoundName){
		  	case "VIEW": return SEViewChange;
		  	case "COMMON": return SECommon;
		  	case "OKYOU": return SEOkyou;
		  	case "HIKARI": return SEHikari;
		  	case "RDClose": return SERoomDoorClose;
		  	case "RDOpen": return SERoomDoorOpen;
		  	case "GETA": return SEGeta;
		  	case "CHEST": return SEChest;
		    case "ChestClose": return SEChestClose;			
		  	case "SDClose": return SEStairDoorClose;
		  	case "SDOpen": return SEStairDoorOpen;
		  	case "HYOUSATSU": return SEHyousatsu;
		  	case "POST": return SEPost;
		  	case "FireHydrant": return SEFireHydrant;
		  	case "DustChute": return SEDustChute;
		  	case "SAKEBI": return SESakebi;
		  	case "MAIL": return SEMail;
		  	case "ItemGet": return SEItemGet;
		    case "ItemChoice": return SEItemChoice;			
		  	case "Cat": return SECat;
		  	case "Himei": return SEHimei;
		  	case "Spanner": return SESpanner;
		  	case "Hammer": return SEHammer;
		  	case "SDUnlock1": return SESDUnlock1;
		  	case "SDUnlock2": return SESDUnlock2;
		  	case "Crack": return SECrack;
		  	case "Kabe": return SEKabe;
		  	case "DeadLook": return SEDeadLook;
		  	case "BathPlug": return SEBathPlug;
		  	case "BathWater": return SEBathWater;
		    case "KeyBreak": return SEKeyBreak;
		    case "ElevatorFall": return SEElevatorFall;			
		  	case "Monooto": return SEMonooto;
		  	case "Zan": return SEZan;
		  	case "Bar": return SEBar;
		  	case "Lamp": return SELamp;
		  	case "Kabin": return SEKabin;
		  	case "Hati": return SEHati;
		  	case "Veranda": return SEVeranda;
		  	case "Koe": return SEKoe;
		  	case "Ashioto": return SEAshioto;
		  	case "Number": return SENumber;
		  	case "Yuurei": return SEYuurei;
		  	case "Bibiri": return SEBibiri;
			default:
				return null;
		}
	}
	
	public void PlaySE(string strSoundName){
		asTmp = getASTarget(strSoundName);
		if(asTmp != null){
			setSEPlayData(strSoundName);
			// setSEPlayData runs setSETidy and may call StopSE, and both overwrite asTmp, so the
			// source is fetched again before playing.
			asTmp = getASTarget(strSoundName);
			asTmp.Play();				
			asTmp = null;
		}
	}

	public void StopSE(string strSoundName){
		asTmp = getASTarget(strSoundName);
		if(asTmp != null){
			asTmp.Stop();			
			asTmp = null;
			// Only the first slot holding the name is freed.
			int iTmpNo = Array.IndexOf(strArrSE, strSoundName);
			if(iTmpNo >= 0){ strArrSE[iTmpNo] = string.Empty ; }
		}
	}
	
	public void StopAllSE(){
		// A fresh array of nulls marks every slot free.
		strArrSE = new string[iMaxSESource] ;
		SEViewChange.Stop();
		SECommon.Stop();
	}

	/// <summary>
	/// Records a name about to play in the first free slot. When every slot holds a playing sound,
	/// the one in slot 0, the oldest, is stopped, the rest move up a slot and the name goes last.
	/// </summary>
	public void setSEPlayData(string strSoundName){
		setSETidy();
		// Holds the free slot's index plus one, so 0 means no slot is free; for slots
		// ["Cat","Zan",""], i=2 gives 3 and the name lands in slot 2.
		int iTmpNo = 0;
		for(int i=0; i < strArrSE.Length; i++){		
			if(strArrSE[i] == null || strArrSE[i] == string.Empty ){
				iTmpNo = i + 1;
				break;
			}
		}
		// With three full slots ["Cat","Zan","Bar"], StopSE empties slot 0, the copy shifts the
		// table to ["Zan","Bar","Bar"], and the new name overwrites the last slot.
		if(iTmpNo == 0){
			StopSE(strArrSE[0]);
			Array.Copy(strArrSE, 1, strArrSE, 0, strArrSE.Length - 1);
			strArrSE[strArrSE.Length - 1] = strSoundName;
		}else{
			strArrSE[iTmpNo - 1] = strSoundName;
		}
	}
	
	/// <summary>
	/// Rebuilds the table from the names whose sources are still playing, keeping their order; for
	/// example, ["Cat","","Zan"] with both playing becomes ["Cat","Zan",null]. The table is
	/// replaced only when some slot was found not playing.
	/// </summary>
	public void setSETidy(){
		string[] strArrTmp = new string[iMaxSESource];
		int iTmpNo = 0;
		bool bChangeFlg = false;
		for(int i=0; i < strArrSE.Length; i++){		
			asTmp = getASTarget(strArrSE[i]);
			if(asTmp == null || ! asTmp.isPlaying){	//再生中でないものは歯抜け
				strArrSE[i] = string.Empty;
				bChangeFlg = true;
			}else{									//使用中かつ再生中
				// A name already copied is skipped, so each name appears at most once in the
				// rebuilt table.
				int iTmpNo2 = Array.IndexOf(strArrTmp, strArrSE[i]);
				if(iTmpNo2 < 0){
					strArrTmp[iTmpNo] = strArrSE[i];
					iTmpNo ++;
				}
			}
		}
		if(bChangeFlg){ strArrSE = strArrTmp ; }
	}
}
