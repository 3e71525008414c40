/*
 * Runs one stage's puzzle flow by overriding StgBase hooks. On each view change it reads the room
 * and view numbers in gcAppMng and gcGameMng, adds prefabs to the game manager's object lists,
 * parents them to panels, and binds tap handlers by method name. Those handlers change private
 * flags and counters (talk state, lamp taps, stair door state, room key count, vase crack), and
 * later view rebuilds read them to decide what to spawn or restyle. List entries are found by name
 * with MyClass.getMODTTargetNum, then destroyed and removed. Item pickups go through
 * getItemExtends, which fills an inventory slot, shows the zoomed item and removes the pickup from
 * the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MySystem;

public class Stg5 : StgBase {

	/// <summary>
	/// Goes 0 → 1 in setTitleEndNext and 1 → 2 on the first visit to room 6 view 1; the mailing
	/// mouth events need it to be 2.
	/// </summary>
	private int		iTalkState = 0;		//途中会話再生のState

	/// <summary>
	/// Once the bar has broken the wood, neither the bar pickup nor the wood is spawned again in
	/// room 2 view 3.
	/// </summary>
	private bool	bUseBar = false;
	/// <summary>
	/// Set when the key opens the stair lock, so the fire hydrant zoom no longer offers the key
	/// even though it is no longer held.
	/// </summary>
	private bool	bUseStairKey = false;
	/// <summary>
	/// Set together with bUseStairKey. ctrlStairDoor branches on it, and
	/// setCommonObjExtendStairDoor uses it to rebuild the door as it was left.
	/// </summary>
	private bool	bStairDoorOpen = false;
	/// <summary>
	/// 0 = unlocked only, 1 = bar lock sprite swapped, 2 = door sprite swapped and R2V3StairMove
	/// added; any later tap changes the view to room 6 view 1.
	/// </summary>
	private int		iStairDoorState = 0;
	/// <summary>
	/// Lamp taps: below 5 the lamp is shown in the fire hydrant zoom, and from 5 on the stair key
	/// is offered instead.
	/// </summary>
	private int		iCoverTap = 0;
	/// <summary>
	/// Set by setStandFlg when talk 10's stand picture appears, so room 2 view 2 does not call
	/// ctrlStandChara again.
	/// </summary>
	private bool	bTalkBusu = false;
	/// <summary>
	/// The first qualifying mailing mouth tap shows the face, and a later one sets bWindowDead
	/// instead.
	/// </summary>
	private bool	bFace = false;
	private bool	bWindowDead = false;

	/// <summary>
	/// Counts view changes after bWindowDead, capped at 2. At 2 the room door at passage view 1
	/// opens and the Dead object appears in room 5 view 1.
	/// </summary>
	private int		iRoomKeyOpenCnt = 0;

	/// <summary>
	/// Makes the dead cut-in play only once, and enables talk 17 on later visits to room 6 view 1.
	/// </summary>
	private bool	bLookDead = false;

	private bool	bVaseCrack = false;

	/// <summary>
	/// Shared scratch index. Each use reloads it right before indexing, because RemoveAt calls
	/// shift later entries.
	/// </summary>
	private int 	iElementNum = 0;

	/// <summary>
	/// Scratch entry: it takes the list's last element, its fields are filled, and it is stored
	/// back into that last slot.
	/// </summary>
	private MyObjDataType	S_MODT;

	public Stg5 () {
	}

	/// <summary>
	/// Prologue(始まりの会話)終了後！
	/// </summary>
	public override void setTitleEndNext () {
		ctrlCharaTalkStart (new string[]{"1"});
		gcView.setNonActiveFooterBtn ();
		// State 1 arms talk 14, which ctrlChgViewExtend starts on the first visit to room 6 view
		// 1.
		iTalkState = 1;
	}

	/// <summary>
	/// 敵キャラの立ち絵出現時(会話デリゲートから呼ばれる）
	/// </summary>
	/// <param name="iTalkNo">キャラ絵が出現した時のTalkNo.</param>
	public override void setStandFlg (int iTalkNo) {
		// Only talk 10 matters here; other talk numbers leave the flag unchanged.
		if (iTalkNo == 10)
			bTalkBusu = true;
	}

	public override void ctrlChgViewExtend () {
		// Runs on every view change before the room-specific branches. After bWindowDead, the
		// first change makes the count 1 and the second makes it 2 and plays RDOpen; later changes
		// do nothing because of the cap.
		if (bWindowDead && iRoomKeyOpenCnt < 2) {
			iRoomKeyOpenCnt++;
			if (2 <= iRoomKeyOpenCnt)
				GameSE.instance.PlaySE("RDOpen");
		}

		if (gcAppMng.iPPPlayingRoomNum == 2 && gcAppMng.iPPPlayingViewNum == 2) {
			// The stand character appears only before it has shown once and before the room 6 talk
			// has raised iTalkState to 2.
			if (!bTalkBusu && iTalkState < 2)
				ctrlStandChara (5, 10, new Vector3 (1, 1, 1), new Vector3 (246, 0, 0));

		} else if (gcAppMng.iPPPlayingRoomNum == 2 && gcAppMng.iPPPlayingViewNum == 3) {
			// The bar and the wood are checked separately, so after the bar is picked up the wood
			// keeps appearing until the bar is used on it.
			if (!gcItem.chkTargetItemGet ("Bar") && !bUseBar) {
				MyClass.addMODT (ref gcGameMng.listObj6, "Bar", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5Bar", true, false, true, false, false);
				MyClass.setParrent (ref gcGameMng.listObj6, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj6, "getItem", EnBtnTarget.MainPanel, new string[]{"Bar"}, false);
			}

			if (!bUseBar) {
				MyClass.addMODT (ref gcGameMng.listObj6, "Wood", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5Wood", true, false, true, false, false);
				MyClass.setParrent (ref gcGameMng.listObj6, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj6, "ctrlWoodTap", EnBtnTarget.MainPanel, null, false);
			}

		} else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 1 && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 1) {
			// The Dead object is rebuilt on every visit once the counter reaches 2, but the cut-in
			// is started only on the first such visit.
			if (2 <= iRoomKeyOpenCnt) {
				MyClass.addMODT (ref gcGameMng.listObj9, "Dead", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5Dead", true, false, true, false, false);
				MyClass.setParrent (ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 568, 0));
				MyClass.setBm (ref gcGameMng.listObj9, "ctrlDeadTap", EnBtnTarget.MainPanel, null, false);
				if (!bLookDead) {
					bLookDead = true;
					setDeadCutIn (gcGameMng.strPrefabPathCommon + "Stg5/Stg5DeadCutIn");
				}
			}

		} else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 1 && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 2) {
			if (!gcItem.chkTargetItemGet ("Lip")) {
				MyClass.addMODT (ref gcGameMng.listObj9, "Lip", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5Lip", true, false, true, false, false);
				MyClass.setParrent (ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[]{"Lip"}, false);
			}

		} else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 2 && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 2) {
			// VaseChair is created fresh on each entry to this view, so the cracked sprite must be
			// applied again below for the crack to last across visits.
			MyClass.addMODT (ref gcGameMng.listObj10, "VaseChair", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5VaseChair", true, false, false, false, false);
			MyClass.setParrent (ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObj10, "ctrlVase", EnBtnTarget.MainPanel, null, false);

			if (bVaseCrack) {
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj10, "VaseChair");
				gcAppMng.goTmp = gcGameMng.listObj10[iElementNum].goObj.transform.FindChild ("Vase").gameObject;
				UISprite uisTmp = gcAppMng.goTmp.GetComponent <UISprite> ();
				uisTmp.spriteName = "stg04_bg7_2_kabin2";
				gcAppMng.goTmp = null;
				uisTmp = null;
			}

		} else if (gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1) {
			// Because this is an else-if, the first visit only plays talk 14 even if bLookDead is
			// already set; talk 17 repeats on every later visit after the cut-in.
			if (iTalkState == 1) {
				ctrlCharaTalkStart (new string[]{"14"});
				gcView.setNonActiveFooterBtn ();
				iTalkState = 2;
			} else if (bLookDead) {
				ctrlCharaTalkStart (new string[]{"17"});
				gcView.setNonActiveFooterBtn ();
			}

		}
	}

	/// <summary>
	/// 階段の扉！ちゃんと宣言しといてね
	/// </summary>
	public override void setCommonObjExtendStairDoor () {
		// Called each time the stair door view is built. KeyLock and BarLock are child objects of
		// the StairDoorLock prefab, registered as their own list entries so handlers can find them
		// by name.
		MyClass.addMODT (ref gcGameMng.listObj3, "StairDoorLock", gcGameMng.strPrefabPathCommon + "Common/View/R2StairDoorLock", false, false, true, true, false);
		MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		MyClass.setBm (ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel, null, false);

		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");

		gcGameMng.listObj3.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref gcGameMng.listObj3);
		S_MODT.strObjName = "KeyLock";
		S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild ("KeyLock").gameObject;
		gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

		// The new prefab still contains KeyLock, so an already unlocked door has it destroyed
		// again here.
		if (bStairDoorOpen) {
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "KeyLock");
			GameObject.Destroy (gcGameMng.listObj3[iElementNum].goObj);
			gcGameMng.listObj3.RemoveAt (iElementNum);
		}

		gcGameMng.listObj3.Add (new MyObjDataType ());
		// iElementNum may hold the KeyLock index from the block above, so StairDoorLock is looked
		// up again before its child is read.
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
		S_MODT = MyClass.getListLast (ref gcGameMng.listObj3);
		S_MODT.strObjName = "BarLock";
		S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild ("BarLock").gameObject;
		S_MODT.uisObj = S_MODT.goObj.GetComponent <UISprite> ();
		gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

		// Repeats the sprite changes ctrlStairDoor made for the saved state, so coming back shows
		// the door as it was left; state 0 needs no change.
		if (bStairDoorOpen) {
			switch (iStairDoorState) {
			case 1:
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";

				break;
			case 2:
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

				MyClass.addMODT (ref gcGameMng.listObj3, "R2V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R2V3StairMove", false, false, false, false, false);
				MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				break;
			}
		}
	}

	public void ctrlWoodTap () {
		// The wood reacts only while the bar is the chosen item; otherwise talk 25 plays.
		if (gcItem.chkTargetItemChoice ("Bar")) {
			GameSE.instance.PlaySE("Bar");
			bUseBar = true;
			gcItem.setItemCost ("Bar");
			// goAllNone stays active until scWoodDel turns it off about two seconds later.
			gcGameMng.goAllNone.SetActive (true);
			// The coroutine is started by its string name, so renaming scWoodDel breaks this call
			// without a compile error.
			StartCoroutine ("scWoodDel");
		} else {
			ctrlMyTalkStart (new string[]{"25"});
		}
	}

	/// <summary>
	/// Timeline: after 1 s the wood is destroyed; after one more second the bar sound stops,
	/// goAllNone is turned off and talk 29 starts with the zoomed broken bar on panel 3.
	/// </summary>
	private IEnumerator scWoodDel () {
		yield return new WaitForSeconds (1f);
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj6, "Wood");
		GameObject.Destroy (gcGameMng.listObj6[iElementNum].goObj);
		gcGameMng.listObj6.RemoveAt (iElementNum);
		yield return new WaitForSeconds (1f);
		GameSE.instance.StopSE("Bar");
		gcGameMng.goAllNone.SetActive (false);
		// Footer buttons are turned off before the talk starts.
		gcView.setNonActiveFooterBtn ();
		ctrlMyTalkStart (new string[]{"29", "ctrlMyTalkEndZmItem"});

		gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg5/ZmItem/ZmItemBarBreak");
		MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		gcAppMng.goTmp = null;
		setZmItemBg ();
	}

	public override void ctrlStairDoorKeyLock () {
		// Success consumes the key and removes only the KeyLock entry. iStairDoorState stays 0, so
		// the next door tap moves it to 1.
		if (gcItem.chkTargetItemChoice ("StairKey")) {
			GameSE.instance.PlaySE("SDUnlock1");
			bUseStairKey = true;
			bStairDoorOpen = true;
			gcItem.setItemCost ("StairKey");

			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "KeyLock");
			GameObject.Destroy (gcGameMng.listObj3[iElementNum].goObj);
			gcGameMng.listObj3.RemoveAt (iElementNum);

		} else {
			setStairDoorClose ();
			ctrlMyTalkStart (new string[]{"1"});
			gcView.setNonActiveFooterBtn ();
		}
	}

	public override void ctrlStairDoor () {
		// Example: after the key, tap 1 plays SDUnlock2 and swaps the lock and door sprites (state
		// 1); tap 2 plays SDOpen, shows the open door and adds the stair move object (state 2);
		// tap 3 goes to room 6 view 1.
		if (bStairDoorOpen) {
			switch (iStairDoorState) {
			case 0:
				iStairDoorState++;
				GameSE.instance.PlaySE("SDUnlock2");
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";

				break;
			case 1:
				GameSE.instance.PlaySE("SDOpen");

				iStairDoorState++;
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

				MyClass.addMODT (ref gcGameMng.listObj3, "R2V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R2V3StairMove", false, false, false, false, false);
				MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				break;
			default:
				ctrlChgView (new string[]{"6", "1"});
				break;
			}

		} else {
			// Without the key the door stays shut and talk 1 plays with the footer buttons off.
			setStairDoorClose ();
			ctrlMyTalkStart (new string[]{"1"});
			gcView.setNonActiveFooterBtn ();
		}
	}

	/// <summary>
	/// こういうZmは各Stgくらいのクラスで宣言すれば問題ないのです。
	/// </summary>
	public override void ctrlZmInFireHydrant () {
		// The Door child of the fire hydrant zoom is registered with its collider, sprite and
		// tween, so other code can find it as ZmFireHydrantDoor.
		MyClass.addMODT (ref gcGameMng.listObjZm, "ZmFireHydrant", gcGameMng.strPrefabPathCommon + "Common/Zm/R3V1ZmFireHydrant", false, false, false, false, false);
		MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));

		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmFireHydrant");
		gcGameMng.listObjZm.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref gcGameMng.listObjZm);
		S_MODT.strObjName = "ZmFireHydrantDoor";
		S_MODT.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild ("Door").gameObject;
		S_MODT.bcObj = S_MODT.goObj.GetComponent <BoxCollider> ();
		S_MODT.uisObj = S_MODT.goObj.GetComponent <UISprite> ();
		S_MODT.twpObj = S_MODT.goObj.GetComponent <TweenPosition> ();
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count - 1] = S_MODT;

		// After 5 lamp taps nothing is shown here once the key has been taken or used.
		if (iCoverTap < 5) {
			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmLamp", gcGameMng.strPrefabPathCommon + "Stg5/Zm/Stg5ZmLamp", false, false, false, false, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (-139, 205, 0));
			MyClass.setBm (ref gcGameMng.listObjZm, "ctrlLamp", EnBtnTarget.MainPanel, null, false);
		} else if (!gcItem.chkTargetItemGet ("StairKey") && !bUseStairKey) {
			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmStairKey", gcGameMng.strPrefabPathCommon + "Stg5/Zm/Stg5ZmStairKey", false, false, false, false, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{"StairKey"}, false);
		}
	}

	/// <summary>
	/// ライトをぐるぐる回し、鍵を取得する
	/// </summary>
	public void ctrlLamp () {
		GameSE.instance.PlaySE("Lamp");
		// Each tap turns the lamp by 72°: tap 1 → 72°, tap 4 → 288°. Tap 5 would complete 360°, so
		// the lamp is destroyed and the key is spawned in its place.
		iCoverTap++;
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmLamp");
		if (iCoverTap < 5) {
			gcGameMng.listObjZm[iElementNum].goObj.transform.rotation = Quaternion.Euler (0, 0, iCoverTap * 72);

		} else {
			GameObject.Destroy (gcGameMng.listObjZm[iElementNum].goObj);
			gcGameMng.listObjZm.RemoveAt (iElementNum);

			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmStairKey", gcGameMng.strPrefabPathCommon + "Stg5/Zm/Stg5ZmStairKey", false, false, false, false, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{"StairKey"}, false);
		}
	}

	/// <summary>
	/// 現在の部屋番号はgcGameMng.iPassageRoomNumに、表示中の番号はgcGameMng.iPassageViewNumに格納されています。
	/// </summary>
	public override void ctrlNamepanel () {
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj8, "Nameplate");
		GameSE.instance.PlaySE("HYOUSATSU");
		// The nameplate's tween is enabled on every tap, whatever the room.
		gcGameMng.listObj8[iElementNum].twpObj.enabled = true;
		// The memory card appears only at passage room 2 view 3, when iPPNormalEnd is 1 and
		// gallery state index 3 is "0"; it passes "4" to getMemoryCard.
		if (gcAppMng.iPPNormalEnd == 1 && gcAppMng.strArrGalleryState[3] == "0" && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 3) {
			MyClass.addMODT (ref gcGameMng.listObj8, "MemoryCard", gcGameMng.strPrefabPathCommon + "Stg5/View/Stg5MemoryCard", false, false, false, false, false);
			MyClass.setParrent (ref gcGameMng.listObj8, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObj8, "getMemoryCard", EnBtnTarget.MainPanel, new string[]{"4"}, false);
		}
	}

	public virtual void ctrlMailingMouth () {
		// The mailing mouth window is removed on every call, before any event checks.
		int iTmp = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "MailingMouthWindow");
		GameSE.instance.PlaySE("POST");
		GameObject.Destroy (gcGameMng.listObjZm[iTmp].goObj);
		gcGameMng.listObjZm.RemoveAt (iTmp);

		// Both events need iTalkState 2 and passage room 2 view 1. The first shows the face and
		// runs scFace; any later call sets bWindowDead, which starts the room key counter in
		// ctrlChgViewExtend.
		if (iTalkState == 2 && !bFace && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 1) {
			bFace = true;
			gcView.setNonActiveFooterBtn ();
			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmFace", gcGameMng.strPrefabPathCommon + "Stg5/Zm/StgZmFace", false, false, false, true, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (0, -350, 0));

			gcGameMng.goAllNone.SetActive (true);
			StartCoroutine ("scFace");

		} else if (iTalkState == 2 && bFace && gcGameMng.iPassageRoomNum == 2 && gcGameMng.iPassageViewNum == 1) {
			bWindowDead = true;
			MyClass.addMODT (ref gcGameMng.listObjZm, "DeadShadow", gcGameMng.strPrefabPathCommon + "Stg5/Zm/StgZmDeadShadow", false, false, false, true, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3 (1, 1, 1), new Vector3 (0, 505, 0));
		}
	}

	/// <summary>
	/// After 0.7 s it plays Bibiri and runs panel 2's tween for 1 s, then resets that tween and
	/// closes the zoom: tagged objects, the last history entry, the zoom flag, the background and
	/// listObjZm are all cleared and panel 2 is hidden.
	/// </summary>
	private IEnumerator scFace () {
		yield return new WaitForSeconds (0.7f);
		GameSE.instance.PlaySE("Bibiri");
		TweenPosition twpTmp = gcGameMng.goPanel2.GetComponent <TweenPosition> ();
		twpTmp.enabled = true;
		yield return new WaitForSeconds (1f);
		twpTmp.enabled = false;
		twpTmp.ResetToBeginning ();
		MyClass.setDestroyTargetTag ("ZmObj");
		ctrlZmOutExtend ();
		listZmHistory.Remove (listZmHistory[listZmHistory.Count - 1]);
		gcGameMng.bZm = false;
		GameObject.Destroy (goZmBg);
		goZmBg = null;
		gcGameMng.listObjZm.Clear ();

		gcGameMng.goPanel2.SetActive (false);

		// The footer is restored first and then turned off again after talk 26 starts, so the talk
		// runs with the footer disabled.
		ctrlFooterBtn ();
		Resources.UnloadUnusedAssets ();
		gcGameMng.goAllNone.SetActive (false);
		ctrlMyTalkStart (new string[]{"26"});
		gcView.setNonActiveFooterBtn ();
	}

	public virtual void setCommonObjExtendBathroomWater () {
	}

	/// <summary>
	/// 自室の部屋の扉！部屋の入り口に戻る時に使います。
	/// </summary>
	public override void ctrlRoomDoor () {
		// Passage view 1 opens only after the room key count reaches 2, view 2 always opens and
		// view 3 stays shut; other view numbers do nothing.
		switch (gcGameMng.iPassageViewNum) {
		case 1:
			if (2 <= iRoomKeyOpenCnt)
				setRoomDoorOpen ();
			else
				setRoomDoorClose ();
			break;
		case 2:
			setRoomDoorOpen ();
			break;
		case 3:
			setRoomDoorClose ();
			break;
		}
	}

	public void ctrlVase () {
		// The crack happens once; later taps do nothing. The same sprite is applied again in
		// ctrlChgViewExtend whenever the view is rebuilt.
		if (!bVaseCrack) {
			GameSE.instance.PlaySE("Kabin");
			bVaseCrack = true;
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj10, "VaseChair");
			gcAppMng.goTmp = gcGameMng.listObj10[iElementNum].goObj.transform.FindChild ("Vase").gameObject;
			UISprite uisTmp = gcAppMng.goTmp.GetComponent <UISprite> ();
			uisTmp.spriteName = "stg04_bg7_2_kabin2";
			gcAppMng.goTmp = null;
			uisTmp = null;
		}
	}

	public void ctrlDeadCutInEnd () {
		gcGameMng.goAllNone.SetActive (false);
	}

	public void ctrlDeadTap () {
		ctrlMyTalkStart (new string[]{"27"});
	}

	public override void getMemoryCardExtends () {
		// Removes the MemoryCard entry that ctrlNamepanel added.
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj8, "MemoryCard");
		GameObject.Destroy (gcGameMng.listObj8[iElementNum].goObj);
		gcGameMng.listObj8.RemoveAt (iElementNum);
	}

	/// <summary>
	/// ほかのstg(Stg1とか)で囲っちゃうと必ずエラーになるので注意してくだされ。
	/// </summary>
	/// <param name="iItemNo">アイテムスロット順番</param>
	public override void getItemExtends (int iItemNo, string[] strArrArg) {
		// For each known item: name the slot, put its icon on panel 6 at the slot's position bound
		// to ctrlIIChoice, show the zoomed item on panel 3, start its talk with the slot index,
		// then remove the pickup from its list (Bar from listObj6, StairKey from listObjZm, Lip
		// from listObj9). Unknown names do nothing.
		switch (strArrArg[0]) {
		// strArrArg[0]　にString型を格納している。
		case "Bar": // 取得!　名前で決まる。
			gcItem.SArr_IIDataType[iItemNo].strItemName = "Bar";
			gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIBar");
			MyClass.setParrent (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, 
				new Vector3 (1, 1, 1), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString ()}, false);

			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg5/ZmItem/ZmItemBar");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;

			ctrlMyTalkStart (new string[]{"28", "ctrlMyTalkEndZmItem", iItemNo.ToString ()});

			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj6, "Bar");
			GameObject.Destroy (gcGameMng.listObj6[iElementNum].goObj);
			gcGameMng.listObj6.RemoveAt (iElementNum);
			break;
		case "StairKey":
			gcItem.SArr_IIDataType[iItemNo].strItemName = "StairKey";
			gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIStairKey");
			MyClass.setParrent (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, 
				new Vector3 (1, 1, 1), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString ()}, false);

			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemStairKey");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;

			ctrlMyTalkStart (new string[]{"4", "ctrlMyTalkEndZmItem", iItemNo.ToString ()});

			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmStairKey");
			GameObject.Destroy (gcGameMng.listObjZm[iElementNum].goObj);
			gcGameMng.listObjZm.RemoveAt (iElementNum);
			break;
		case "Lip":
			gcItem.SArr_IIDataType[iItemNo].strItemName = "Lip";
			gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IILip");
			MyClass.setParrent (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, 
				new Vector3 (1, 1, 1), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString ()}, false);

			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg5/ZmItem/ZmItemLip");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;

			ctrlMyTalkStart (new string[]{"30", "ctrlMyTalkEndZmItem", iItemNo.ToString ()});

			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj9, "Lip");
			GameObject.Destroy (gcGameMng.listObj9[iElementNum].goObj);
			gcGameMng.listObj9.RemoveAt (iElementNum);
			break;
		}
	}

	/// <summary>
	/// ほかのstg(Stg1とか)で囲っちゃうと必ずエラーになるので注意してくだされ。
	/// </summary>
	/// <param name="strArrArg">引数　複数可能</param>
	public override void setItemChoiceZm (string[] strArrArg) {
		// strArrArg[0] is the slot index as a string, as bound in getItemExtends. These talks pass
		// no slot index, unlike the ones started at pickup.
		int iTmp = int.Parse (strArrArg[0]);
		switch (gcItem.SArr_IIDataType[iTmp].strItemName) {

		case "Bar":
			ctrlMyTalkStart (new string[]{"28", "ctrlMyTalkEndZmItem"});
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg5/ZmItem/ZmItemBar");
			break;
		case "StairKey":
			ctrlMyTalkStart (new string[]{"4", "ctrlMyTalkEndZmItem"});
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemStairKey");
			break;
		case "Lip":
			ctrlMyTalkStart (new string[]{"30", "ctrlMyTalkEndZmItem"});
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg5/ZmItem/ZmItemLip");
			break;
		}
		MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		gcAppMng.goTmp = null;
	}

	/// <summary>
	/// 必要な分だけ消していってください
	/// </summary>
	public void memRelease () {
		// Only the shared StgBase release runs here; this stage frees nothing extra.
		memReleaseStgBase ();
	}

}
