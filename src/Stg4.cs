/*
 * Runs the fourth stage's puzzle events by overriding StgBase hooks that the shared view, talk,
 * button and item managers call on view changes, talk ends, taps and pickups. Progress is kept in
 * this class's private flags and two counters, and the setCommonObj* and ctrlZmIn* hooks rebuild a
 * room's objects from them each time a view is entered. Two chains run through the fields:
 * iTalkState climbs from 1 to 4 through the opening talk, the elevator talk, a timed fall and a
 * death cut-in, and the stair door needs StairKey, then Pincers, then three taps. A blinking eye
 * on the elevator door starts a death sequence on a view change unless it is tapped first, and
 * Update animates its random blinks. Timed steps run as coroutines, with goAllNone kept active
 * while they wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MySystem;

/// <summary>
/// Stg4のイベント管理.
/// </summary>
public class Stg4 : StgBase {

	/// <summary>
	/// Talk chain: 1 after the opening talk, 2 once talk 12 starts in room 6 view 1, 3 after the
	/// elevator fall, 4 after the death cut-in ends. Values up to 2 keep the normal elevator door
	/// and the eye; 3 and above build the other door.
	/// </summary>
	private int iTalkState;// 会話状態
	private bool bTalkHage; // はげ会話フラグ(trueで会話可)
	private bool bUsePincers;// Pincers使用フラグ(trueで使用済)
	private bool bUseRoomKey;// RoomKey使用フラグ(trueで使用済)
	private bool bWaterAct;// 浴槽水出しフラグ(trueで水出し済)
	private bool bUseStairKey;// StairKey使用フラグ(trueで使用済)
	private bool bStairDoorOpen;// 階段扉開けるフラグ(trueで開ける)
	/// <summary>
	/// Read only once bStairDoorOpen is true: 0 leaves the prefab sprites, 1 shows the bar lock
	/// open, 2 shows the door open with the stair move object, and a tap at 2 or more changes to
	/// room 6 view 1. setCommonObjExtendStairDoor also reads it to redraw the door on entry.
	/// </summary>
	private int iStairDoorState;// 階段扉開ける動作状態
	private bool bLookDead;// 死亡カット鑑賞フラグ(trueで鑑賞済)
	/// <summary>
	/// Once true, the eye is not added again and can no longer start the death sequence; both
	/// tapping the eye and the death sequence itself set it.
	/// </summary>
	private bool bEyeExit;// 謎の目存在フラグ(trueで存在無し)
	private bool bMyDead;// 死亡フラグ
	private bool bEyeBlink;// 目瞬きフラグ
	/// <summary>
	/// Counts seconds only while bEyeBlinkStart is true; past 0.2 s the blink animation is switched
	/// off and rewound.
	/// </summary>
	private float fEyeBlinkTimer;// 目瞬き動作タイマ
	private bool bEyeBlinkStart; // 目瞬き動作開始(trueでUpdate処理中)
	/// <summary>
	/// Taken from the eye added in setCommonObjExtendElevatorDoor; Update uses it while bEyeBlink
	/// is true and bEyeExit false, and ctrlElevatorEye clears it.
	/// </summary>
	private UISpriteAnimation uisaElevatorEye; // エレベーターの動く目 スプライトアニメーション参照用

	/// <summary>
	/// Scratch entry used to fill in a newly added list slot with a child object and its components
	/// before it is stored back into that slot.
	/// </summary>
	private MyObjDataType		S_MODT;

	public Stg4(){
	}

	// Update
	void Update ()
	{
		// 謎の目がエレベーターに現れたら
		if (bEyeExit == false && bEyeBlink == true) {
			// 目瞬き動作タイマ処理
			if (bEyeBlinkStart == true){
				// Time.deltaTime makes the blink length frame-rate independent.
				fEyeBlinkTimer += Time.deltaTime;
			}
			
			// 目瞬きタイマの制限時間を超えたら
			if (fEyeBlinkTimer > 0.2f){
				// 目瞬きタイマ初期化
				fEyeBlinkTimer = 0;
				
				// eyeBlinkコンポーネント取得して無効化
				uisaElevatorEye.enabled = false;
				
				// アニメーションリセット
				uisaElevatorEye.Reset();
				
				// 目瞬き動作開始(bool)を初期化
				bEyeBlinkStart = false;
			}

			// 目瞬き動作が開始されていなければ
			if (bEyeBlinkStart == false){
				// Integer Random.Range excludes its upper bound, so values 1 to 49 come out and a
				// blink starts with a 1 in 49 chance per frame; at 60 frames per second that
				// averages about 0.8 s between blinks, each lasting just over 0.2 s, about 13
				// frames.
				int iRandom = Random.Range(1, 50);
				if (iRandom == 1){
					bEyeBlinkStart = true;
					// Enabling the component plays the blink; the disable and Reset above stop and
					// rewind it.
					uisaElevatorEye.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// g_CharaTalk.cs setTitleEndNextで呼出
	/// 会話スタート
	/// </summary>
	public override void setTitleEndNext (){
		// Setting iTalkState to 1 is what lets ctrlChgViewExtend start the elevator talk later.
		ctrlCharaTalkStart(new string[]{"1"});
		gcView.setNonActiveFooterBtn();
		iTalkState = 1;
	}

	/// <summary>
	/// g_App_Manager.cs void ctrlChgViewで呼出
	/// View拡張イベント
	/// </summary>
	public override void ctrlChgViewExtend (){
		// はげと未会話の状態ではげが視界に入ってきたら
		if (bTalkHage == false && gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 2){
			// The standing character is placed on each entry to room 1 view 2 until setStandFlg
			// sees talk 9 and sets bTalkHage; the 9 here is the same number that setStandFlg
			// tests.
			ctrlStandChara(2, 9, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		}

		// 会話後のエレベーター登場シーンかを判断
		if (iTalkState == 1 && gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1){
			if (gcAppMng.iPPPlayingViewNum == 1){
				// State 2 keeps this branch from repeating on later entries and is the state
				// setCharaTalkEndExtends waits for.
				iTalkState = 2;
				ctrlCharaTalkStart(new string[]{"12"});
				gcView.setNonActiveFooterBtn();
			}

		// 死亡カット鑑賞後ならエレベーター内の会話をスタート
		}else if (iTalkState == 4 && gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1){
			// Nothing here advances the state, so talk 26 starts on every entry to room 6 view 1
			// while the state is 4.
			ctrlCharaTalkStart(new string[]{"26"});
			gcView.setNonActiveFooterBtn();

		// E 謎の目
		}else{
			// Reached only when neither elevator branch matched. With the eye active, any new view
			// other than room 6 view 1 starts the death sequence; bEyeBlink and bEyeExit are set
			// at once so another view change during the 0.5 s wait cannot start it twice and
			// Update stops blinking.
			if (bMyDead == false && bEyeBlink == true && (gcAppMng.iPPPlayingRoomNum != 6 || gcAppMng.iPPPlayingViewNum != 1)){
				gcGameMng.goAllNone.SetActive(true);
				GameSE.instance.PlaySE("Monooto");
				// Starting by name means scEyePrePara must keep this exact method name, or the
				// coroutine is not found at run time.
				StartCoroutine ("scEyePrePara");
				bEyeBlink = false;
				bEyeExit = true;
			}else{
				// 謎の目セット
				if (bEyeExit == false && iTalkState <= 2 && gcAppMng.iPPPlayingRoomNum == 3 && gcAppMng.iPPPlayingViewNum == 1){
					// The eye counts as active only in room 3 view 1 before the fall; any other
					// view that reaches this branch clears it.
					bEyeBlink = true;
				}else{
					bEyeBlink = false;
				}
			}
		}

		// 洗面台鏡からシャンプー追加の処理
		if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 3 && gcGameMng.iPassageRoomNum == 1 && gcGameMng.iPassageViewNum == 2 && gcItem.chkTargetItemGet("Shampoo") == false)
		{
			// Shampoo
			MyClass.addMODT(ref gcGameMng.listObj11, "Shampoo", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4Shampoo", true, false, true, false, false);
			MyClass.setParrent(ref gcGameMng.listObj11, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			// Added only when arriving at room 5 view 3 from passage room 1 view 2 while Shampoo
			// is not held; a tap calls getItem with "Shampoo", which ends up in getItemExtends.
			MyClass.setBm(ref gcGameMng.listObj11, "getItem", EnBtnTarget.MainPanel, new string[]{"Shampoo"});
		}
	}

	/// <summary>
	/// 謎の目による死亡前の処理タイミング
	/// </summary>
	private IEnumerator scEyePrePara(){
		// goAllNone stays active during this wait, since ctrlChgViewExtend turned it on before
		// starting the coroutine.
		yield return new WaitForSeconds(0.5f);// 0.5秒間処理を止める
		gcGameMng.goAllNone.SetActive(false);
		// The second entry passes ctrlEyeDead as the method to run when the talk ends, so death
		// follows only after the talk closes.
		ctrlMyTalkStart(new string[]{"21", "ctrlEyeDead"});
		gcView.setNonActiveFooterBtn();
	}

	/// <summary>
	/// 謎の目で死亡させる処理
	/// </summary>
	public void ctrlEyeDead(){
		ctrlMyTalkEnd();
		// bMyDead keeps the eye death branch in ctrlChgViewExtend from firing again for the rest
		// of the stage.
		bMyDead = true;
		ctrlChgView(new string[]{"3", "1"});
		gcView.setNonActiveFooterBtn();
		ctrlBadEnd();
	}

	/// <summary>
	/// g_CharaTalk.cs setTalkStanding用処理
	/// </summary>
	/// <param name="iTalkNo">判定する会話番号</param>
	public override void setStandFlg(int iTalkNo){
		if (iTalkNo == 9){
			// Once set, ctrlChgViewExtend stops placing the standing character in room 1 view 2.
			bTalkHage = true;
		}
	}

	/// <summary>
	/// g_CharaTalk.cs void setCharaTalkEndで呼出
	/// 会話終了後に強制的に行なう処理
	/// </summary>
	public override void setCharaTalkEndExtends (){
		// エレベーター登場の会話終了時のイベント処理
		if (iTalkState == 2 && gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1){
			// Runs only when the elevator talk (state 2) ends in room 6 view 1; scElevatorFall
			// resumes after the 1 s fall sound.
			gcView.setNonActiveFooterBtn();
			gcGameMng.goAllNone.SetActive(true);
			GameSE.instance.PlaySE("ElevatorFall");
			StartCoroutine ("scElevatorFall");
		}
	}

	/// <summary>
	/// 会話後のエレベーター落下の処理タイミング
	/// </summary>
	private IEnumerator scElevatorFall(){
		yield return new WaitForSeconds(1);// 1秒間処理を止める
		gcGameMng.goAllNone.SetActive(false);
		// State 3 stops the fall from repeating and makes setCommonObjExtendElevatorDoor build the
		// other door on the next entry.
		iTalkState = 3;
		ctrlCharaTalkStart(new string[]{"21"});
		gcView.setNonActiveFooterBtn();
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjで呼出
	/// 入ると同時に行なわれる共通イベント処理
	/// </summary>
	public override void setCommonObjExtendStairDoor(){
		// 施錠セット
		MyClass.addMODT(ref gcGameMng.listObj3, "StairDoorLock", gcGameMng.strPrefabPathCommon + "Common/View/StairDoorLock", false, false, true, true, false);
		MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		// Tapping the lock prefab calls ctrlStairDoor.
		MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel);

		// KeyLock登録
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
		// The index of StairDoorLock is taken first; the new empty slot is then filled with that
		// object's KeyLock child so the child can later be found by name and removed on its own.
		gcGameMng.listObj3.Add(new MyObjDataType());
		S_MODT = MyClass.getListLast(ref gcGameMng.listObj3);
		S_MODT.strObjName		= "KeyLock";
		S_MODT.goObj			= gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("KeyLock").gameObject;
		// Storing S_MODT back into the last slot makes the list entry hold the fields set above.
		gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;
		
		// 施錠フラグが施錠済みなら消す
		if (bUsePincers == true){
			// With Pincers used, KeyLock is destroyed on every entry because the re-instantiated
			// prefab brings the child back.
			iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
			Destroy(gcGameMng.listObj3[iElementNum].goObj);
			gcGameMng.listObj3.RemoveAt(iElementNum);
		}

		// BarLock登録
		gcGameMng.listObj3.Add(new MyObjDataType());
		iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
		S_MODT = MyClass.getListLast(ref gcGameMng.listObj3);
		S_MODT.strObjName		= "BarLock";
		S_MODT.goObj			= gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("BarLock").gameObject;
		// BarLock keeps its UISprite so ctrlStairDoor and the redraw below can swap its sprite
		// name.
		S_MODT.uisObj			= S_MODT.goObj.GetComponent<UISprite>();
		gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

		// 施錠が片方とかはたまた両方開いてる時の表示処理
		if (bStairDoorOpen == false && bUseStairKey == true && bUsePincers == false){
			// Key used but Pincers not yet: the KeyBreak overlay is rebuilt so ctrlMyTalkPincers
			// can later find and remove it.
			MyClass.addMODT(ref gcGameMng.listObj3, "KeyBreak", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4KeyBreak", true, false, true, false, false);
			MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		}

		// 開錠済みフラグが立ってたら開錠したドアを表示
		if (bStairDoorOpen == true){
			// Redraws the door as ctrlStairDoor last left it; state 0 has no case and keeps the
			// prefab sprites, and case 2 also re-adds the stair move object.
			switch (iStairDoorState)
			{
				case 1:
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door2";
					break;
				case 2:
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door3";
					// 移動用の処理
					MyClass.addMODT(ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove", false, false, false, false, false);
					MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
					break;
			}
		}
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjで呼出
	/// 入ると同時に行なわれる共通イベント処理
	/// </summary>
	public override void setCommonObjExtendBathroomWater (){
		// 浴槽から水を出す拡張要素：水栓セット
		MyClass.addMODT(ref gcGameMng.listObj11, "BathWater", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4BathWater", true, false, true, false, false);
		MyClass.setParrent(ref gcGameMng.listObj11, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		// Tapping the bath water object calls setBathroomWater.
		MyClass.setBm(ref gcGameMng.listObj11, "setBathroomWater");
		
		// 水栓の要素を別で取得
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "BathWater");
		// The Plug child gets its own entry so its sprite can be swapped when the water runs.
		gcGameMng.listObj11.Add(new MyObjDataType());
		S_MODT = MyClass.getListLast(ref gcGameMng.listObj11);
		S_MODT.strObjName		= "Plug";
		S_MODT.goObj			= gcGameMng.listObj11[iElementNum].goObj.transform.FindChild("Plug").gameObject;
		S_MODT.uisObj			= S_MODT.goObj.GetComponent<UISprite>();
		gcGameMng.listObj11[gcGameMng.listObj11.Count - 1] = S_MODT;

		// 水出してるフラグが立ってると水を出した状態でセットさせる
		if (bWaterAct == true){
			// 水出し状態にする
			iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "BathWater");
			// Water already run: the BathWater sprite and collider are turned off and the plug is
			// set to the same sprite setBathroomWater uses.
			gcGameMng.listObj11[iElementNum].uisObj.enabled = false;
			gcGameMng.listObj11[iElementNum].bcObj.enabled = false;
			iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "Plug");
			gcGameMng.listObj11[iElementNum].uisObj.spriteName = "stg03_bg8_sen2";
			// StairKeyを持ってなければStairKeyを追加
			if (gcItem.chkTargetItemGet("StairKey") == false && bUseStairKey == false){
				MyClass.addMODT(ref gcGameMng.listObj11, "BathKey", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4BathKey", true, false, true, false, false);
				MyClass.setParrent(ref gcGameMng.listObj11, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				MyClass.setBm(ref gcGameMng.listObj11, "getItem", EnBtnTarget.MainPanel, new string[]{"StairKey"});
				// コライダ有効化
				gcGameMng.listObj11[gcGameMng.listObj11.Count - 1].bcObj.enabled = true;
			}
		
		// まだ水を出してないならキーを固定が
		}else{
			// Before the water runs the key is placed too, and scBathroomWater later enables its
			// collider.
			MyClass.addMODT(ref gcGameMng.listObj11, "BathKey", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4BathKey", true, false, true, false, false);
			MyClass.setParrent(ref gcGameMng.listObj11, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			MyClass.setBm(ref gcGameMng.listObj11, "getItem", EnBtnTarget.MainPanel, new string[]{"StairKey"});
		}
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjから呼出
	/// </summary>
	public override void setBathroomWater(){
		if (bWaterAct == false){
			// Setting the flag first makes a second tap during the 1.5 s sequence do nothing.
			bWaterAct = true;
			gcGameMng.goAllNone.SetActive(true);
			GameSE.instance.PlaySE("BathPlug");
			StartCoroutine ("scBathroomWater");

			int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "Plug");
			gcGameMng.listObj11[iElementNum].uisObj.spriteName = "stg03_bg8_sen2";
		}
	}

	/// <summary>
	/// 浴槽からの水出し処理タイミング
	/// </summary>
	IEnumerator scBathroomWater(){
		// Sequence timing: 0.5 s to the water sound and sprite, then 1 s more before the water is
		// hidden and the key made tappable, 1.5 s in all.
		yield return new WaitForSeconds(0.5f);
		GameSE.instance.PlaySE("BathWater");
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "BathWater");
		gcGameMng.listObj11[iElementNum].uisObj.spriteName = "stg03_bg8_2_water";
		yield return new WaitForSeconds(1);// 1秒間処理を止める
		gcGameMng.listObj11[iElementNum].uisObj.enabled = false;
		gcGameMng.listObj11[iElementNum].bcObj.enabled = false;
		// Relies on the BathKey entry that setCommonObjExtendBathroomWater added while bWaterAct
		// was false.
		iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "BathKey");
		gcGameMng.listObj11[iElementNum].bcObj.enabled = true;
		gcGameMng.goAllNone.SetActive(false);
	}

	/// <summary>
	/// 階段ドアのKeyLockを開ける処理
	/// </summary>
	public override void ctrlStairDoorKeyLock (){
		// StairKey所持からのアンロック処理と消費処理とはげの文言
		if (bUseStairKey == false && gcItem.chkTargetItemChoice("StairKey") == true){
			// Set before the talk starts so a repeat tap goes to the Pincers or "already used"
			// branches.
			bUseStairKey = true;
			MyClass.addMODT(ref gcGameMng.listObj3, "KeyBreak", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4KeyBreak", true, false, true, false, false);
			MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			GameSE.instance.PlaySE("KeyBreak");
			gcItem.setItemCost("StairKey");
			gcView.setNonActiveFooterBtn();
			// StairKey is consumed here, but the KeyBreak overlay stays until Pincers remove it.
			ctrlMyTalkStart(new string[]{"22", "ctrlMyTalkEndZmItem"});
			// メモリーを選択された状態で追加
			gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg4/ZmItem/ZmItemKeyBreak");
			MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			// goTmp is cleared after parenting so the shared slot does not keep this zoom item.
			gcAppMng.goTmp = null;
			// ZmItemBgの設定
			setZmItemBg();

		// StairKeyを使用済みでのPincersで開ける処理から施錠すると開いた状態に
		}else if (bUseStairKey == true && gcItem.chkTargetItemChoice("Pincers") == true){
			// Pincers are not consumed here; ctrlMyTalkPincers does it after talk 52 ends.
			ctrlMyTalkStart(new string[]{"52", "ctrlMyTalkPincers"});
			gcView.setNonActiveFooterBtn();

		// ここに文言 StairKey使用済みで何もない
		}else if (bUseStairKey == true){
			gcView.setNonActiveFooterBtn();
			ctrlMyTalkStart(new string[]{"18"});

		// ここに文言 鍵が閉まっている
		}else{
			// No key used and nothing usable selected: the door is shown as locked.
			setStairDoorClose();
			ctrlMyTalkStart(new string[]{"1"});
			gcView.setNonActiveFooterBtn();
		}
	}

	/// <summary>
	/// PincersでのStairDoorKeyLock解除
	/// ctrlMyTalkStartで呼出
	/// </summary>
	public void ctrlMyTalkPincers(){
		ctrlMyTalkEnd();
		GameSE.instance.PlaySE("SDUnlock1");
		// bUsePincers makes later entries destroy KeyLock and skip KeyBreak; bStairDoorOpen lets
		// ctrlStairDoor start its steps.
		bUsePincers = true;
		gcItem.setItemCost("Pincers");
		bStairDoorOpen = true;

		// KeyBreak and KeyLock must both be in listObj3; each index is looked up afresh because
		// RemoveAt shifts the later entries.
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyBreak");
		Destroy(gcGameMng.listObj3[iElementNum].goObj);
		gcGameMng.listObj3.RemoveAt(iElementNum);

		iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
		Destroy(gcGameMng.listObj3[iElementNum].goObj);
		gcGameMng.listObj3.RemoveAt(iElementNum);
	}

	/// <summary>
	/// g_ButtonMng.cs void ctrlBtnStairDoorで呼出
	/// </summary>
	public override void ctrlStairDoor (){
		// Until Pincers open the locks, every tap only gives the locked message.
		if (bStairDoorOpen == false){
			// 閉まってる時のメッセージ
			setStairDoorClose();
			ctrlMyTalkStart(new string[]{"1"});
			gcView.setNonActiveFooterBtn();

		}else{
			switch (iStairDoorState)
			{
				// First tap after the locks are gone opens the bar lock and moves to state 1.
				case 0:
					// BarLockを開ける処理
					iStairDoorState++;
					GameSE.instance.PlaySE("SDUnlock2");
					int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door2";
					break;
				// Second tap opens the door and adds the stair move object; state becomes 2.
				case 1:
					// StairDoorLockを開ける処理
					GameSE.instance.PlaySE("SDOpen");
					iStairDoorState ++;
					iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
					gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door3";
					// 移動用の処理
					MyClass.addMODT(ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove", false, false, false, false, false);
					MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

					break;
				// Any later tap moves to room 6 view 1.
				default:
					ctrlChgView(new string[]{"6", "1"});
					break;
			}
		}
	}

	/// <summary>
	/// g_ButtonMng.cs void ctrlBtnRoomDoorで呼出
	/// </summary>
	public override void ctrlRoomDoor (){
		// Only passage view 2 can open; RoomKey is consumed on its first use and later taps open
		// without selecting it. Views 1 and 3 stay closed, and other values do nothing.
		switch (gcGameMng.iPassageViewNum)
		{
			case 1:
				setRoomDoorClose();
				break;
			case 2:
				if (bUseRoomKey || gcItem.chkTargetItemChoice("RoomKey")){
					if (!bUseRoomKey){
						gcItem.setItemCost("RoomKey");
						bUseRoomKey = true;
					}
					setRoomDoorOpen();
				}else{
					setRoomDoorClose();
				}
				break;
			case 3:
				setRoomDoorClose();
				break;
		}
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObj内で呼出
	/// </summary>
	public override void setCommonObjExtendElevatorDoor (){
		// Up to state 2 the normal door is built, with the eye unless it is already gone.
		if (iTalkState <= 2){
			MyClass.addMODT(ref gcGameMng.listObj7, "Stg4ElevatorDoor", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4NormalElevatorDoor", false, false, false, false, false);
			MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

			// 目追加
			if (bEyeExit == false){
				// Room6押した時のエレベーター動作目追加
				MyClass.addMODT(ref gcGameMng.listObj7, "ElevatorEye", gcGameMng.strPrefabPathCommon + "Stg4/View/ElevatorEye", false, false, false, false, false);
				MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				MyClass.setBm(ref gcGameMng.listObj7, "ctrlElevatorEye");
				S_MODT = MyClass.getListLast(ref gcGameMng.listObj7);
				// Update needs this reference to drive the blinks.
				uisaElevatorEye			= S_MODT.goObj.GetComponent<UISpriteAnimation>();
			}

		}else{
			// From state 3 on, tapping this door only calls ctrlDeadTap.
			MyClass.addMODT(ref gcGameMng.listObj7, "Stg4ElevatorDoor", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4ElevatorDoor", false, false, false, true, false);
			MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			// ロックフラグ有効化
			MyClass.setBm(ref gcGameMng.listObj7, "ctrlDeadTap");
			// 死亡カット鑑賞をまだやってなかったら飛ばす
			if (bLookDead == false){
				// Setting bLookDead before setDeadCutIn keeps the cut-in to a single showing.
				bLookDead = true;
				setDeadCutIn(gcGameMng.strPrefabPathCommon + "Stg4/Stg4DeadCutIn");
			}
		}
	}

	/// <summary>
	/// 4番で死亡後,StgBase.csからコール
	/// </summary>
	public void ctrlDeadCutInEnd (){
		// State 4 makes the next entry to room 6 view 1 start talk 26.
		iTalkState = 4;
		gcGameMng.goAllNone.SetActive(false);
		ctrlCharaTalkStart(new string[]{"22"});
		gcView.setNonActiveFooterBtn();
	}

	/// <summary>
	/// エレベータードアに現れる謎の目処理
	/// </summary>
	public void ctrlElevatorEye (){
		// Tapping the eye removes it before any view change, so the death branch in
		// ctrlChgViewExtend is never reached.
		bEyeExit = true;// 目を任意に消すべきなのでフラグ立てておく
		bEyeBlink = false;
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj7, "ElevatorEye");
		Destroy(gcGameMng.listObj7[iElementNum].goObj);
		gcGameMng.listObj7.RemoveAt(iElementNum);
		uisaElevatorEye = null;
		// Unloading after Destroy frees assets the eye no longer uses.
		Resources.UnloadUnusedAssets();
		ctrlMyTalkStart(new string[]{"20"});
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjZmで呼出
	/// Groove設置時のイベント処理
	/// </summary>
	public override void ctrlZmInGroove(){
		MyClass.addMODT(ref gcGameMng.listObjZm, "ZmGroove", gcGameMng.strPrefabPathCommon + "Common/Zm/ZmGroove", false, false, false, false, false);
		// The groove prefab is always placed; only the key on it is conditional.
		MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

		// Room1V1のView表示をしてて且つRoomKeyアイテムを持ってないとき表示
		if (gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 1){
			// RoomKey shows only in room 1 view 1 while neither held nor used.
			if (gcItem.chkTargetItemGet("RoomKey") == false && bUseRoomKey == false){
				MyClass.addMODT(ref gcGameMng.listObjZm, "ZmRoomKey", gcGameMng.strPrefabPathCommon + "Stg4/Zm/ZmGrooveKey", false, false, false, false, false);
				MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{"RoomKey"});
			}
		}
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjZmで呼出
	/// ダストシュート設置時のイベント処理
	/// </summary>
	public override void ctrlZmInDustChute (){
		MyClass.addMODT(ref gcGameMng.listObjZm, "ZmDustChute", gcGameMng.strPrefabPathCommon + "Common/Zm/R3V1DustChute", false, false, false, false, false);
		MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		
		// DustChuteDoorの要素を別で取得
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmDustChute");
		gcGameMng.listObjZm.Add(new MyObjDataType());
		S_MODT = MyClass.getListLast(ref gcGameMng.listObjZm);
		S_MODT.strObjName = "ZmDustChuteDoor";
		S_MODT.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Door").gameObject;
		S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition>();
		// The door child is tracked with its TweenPosition under its own name.
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count - 1] = S_MODT;

		// Pincersを使用しておらず且つ未取得のとき表示
		if (bUsePincers == false && gcItem.chkTargetItemGet("Pincers") == false){
			MyClass.addMODT(ref gcGameMng.listObjZm, "ZmPincers", gcGameMng.strPrefabPathCommon + "Stg4/Zm/Stg4ZmPincers", false, false, false, false, false);
			MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{"Pincers"});
		}
	}

	/// <summary>
	/// g_Stage_Common.cs void setCommonObjZmで呼出
	/// 消化栓設置時のイベント処理
	/// </summary>
	public override void ctrlZmInFireHydrant (){
		MyClass.addMODT(ref gcGameMng.listObjZm, "ZmFireHydrant", gcGameMng.strPrefabPathCommon + "Common/Zm/R3V1ZmFireHydrant", false, false, false, false, false);
		MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

		// FireHydrantDoorの要素を別で取得
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmFireHydrant");
		gcGameMng.listObjZm.Add(new MyObjDataType());
		S_MODT = MyClass.getListLast(ref gcGameMng.listObjZm);
		S_MODT.strObjName = "ZmFireHydrantDoor";
		S_MODT.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Door").gameObject;
		S_MODT.bcObj = S_MODT.goObj.GetComponent<BoxCollider>();
		S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite>();
		S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition>();
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count - 1] = S_MODT;
		
		// メモリーセットをクリアして且つ、メモリーカードを未取得なら表示
		if (gcAppMng.iPPNormalEnd == 1 && gcAppMng.strArrGalleryState[2] == "0"){
			// ZmMemoryCard追加
			MyClass.addMODT(ref gcGameMng.listObjZm, "ZmMemoryCard", gcGameMng.strPrefabPathCommon + "Stg4/Zm/Stg4ZmMemoryCard", false, false, false, false, false);
			MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
			// A tap calls getMemoryCard with "3"; getMemoryCardExtends then removes this card.
			MyClass.setBm(ref gcGameMng.listObjZm, "getMemoryCard", EnBtnTarget.MainPanel, new string[]{"3"});
		}
	}

	/// <summary>
	/// メモリーカードを取る時にZmMemoryCardを削除
	/// </summary>
	public override void getMemoryCardExtends(){
		// ZmMemoryCard消す
		int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmMemoryCard");
		// Assumes ZmMemoryCard was added by ctrlZmInFireHydrant.
		Destroy(gcGameMng.listObjZm[iElementNum].goObj);
		gcGameMng.listObjZm.RemoveAt(iElementNum);
	}

	/// <summary>
	/// g_Item_Manager.cs void getItemで呼出
	/// </summary>
	/// <param name="iItemNo">選択されたアイテムの要素番号</param>
	public override void getItemExtends(int iItemNo, string[] strArrArg){
		// Each case sets the slot's item name, builds its icon on goPanel6 at that slot's
		// position, binds ctrlIIChoice with the slot index, shows the zoom item, starts the item
		// talk, and removes the world pickup from its own list.
		switch (strArrArg[0])
		{
			// RoomKey
			case "RoomKey":
				gcItem.SArr_IIDataType[iItemNo].strItemName	 	= "RoomKey";
				// 生成
				gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIRoomKey");
				MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
				// 表示名セット
				MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString()});
				// ZmItemRoomKeyを選択された状態で追加
				gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");
				MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				gcAppMng.goTmp = null;
				// はげの発言をしてZmItem応答文の会話開始と拡張要素の処理
				ctrlMyTalkStart(new string[]{"3", "ctrlMyTalkEndZmItem", iItemNo.ToString()});
				// アイテムを削除
				int iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmRoomKey");
				// iElementNum is declared in this case but shared by the later cases, each of
				// which assigns it before use.
				Destroy(gcGameMng.listObjZm[iElementNum].goObj);
				gcGameMng.listObjZm.RemoveAt(iElementNum);
				break;

			// StairKey
			case "StairKey":
				gcItem.SArr_IIDataType[iItemNo].strItemName	 	= "StairKey";
				// 生成
				gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIStairKey");
				MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
				// 表示名セット
				MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString()});
				// ZmItemStairKeyを選択された状態で追加
				gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemStairKey");
				MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				gcAppMng.goTmp = null;
				// はげの発言をしてZmItem応答文の会話開始と拡張要素の処理
				ctrlMyTalkStart(new string[]{"4", "ctrlMyTalkEndZmItem", iItemNo.ToString()});
				// アイテムを削除
				iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "BathKey");
				// StairKey's pickup lives in listObj11 as BathKey, not in listObjZm.
				Destroy(gcGameMng.listObj11[iElementNum].goObj);
				gcGameMng.listObj11.RemoveAt(iElementNum);
				break;

			// Pincers
			case "Pincers":
				gcItem.SArr_IIDataType[iItemNo].strItemName	 	= "Pincers";
				// 生成
				gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIPincers");
				MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
				// 表示名セット
				MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString()});
				// ZmItemPincersを選択された状態で追加
				gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg4/ZmItem/ZmItemPincers");
				MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				gcAppMng.goTmp = null;
				// Zmを表示にして文章出力と拡張要素の処理
				ctrlMyTalkStart(new string[]{"23", "ctrlMyTalkEndZmItem", iItemNo.ToString()});
				// アイテムを削除
				iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmPincers");
				Destroy(gcGameMng.listObjZm[iElementNum].goObj);
				gcGameMng.listObjZm.RemoveAt(iElementNum);
				break;

			// Shampoo
			case "Shampoo":
				gcItem.SArr_IIDataType[iItemNo].strItemName	 	= "Shampoo";
				// 生成
				gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIShampoo");
				MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
				// 表示名セット
				MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{iItemNo.ToString()});
				// ZmItemShampooを選択された状態で追加
				gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg4/ZmItem/ZmItemShampoo");
				MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
				gcAppMng.goTmp = null;
				// Zmを表示にして文章出力と拡張要素の処理
				ctrlMyTalkStart(new string[]{"24", "ctrlMyTalkEndZmItem", iItemNo.ToString()});
				// アイテムを削除
				iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "Shampoo");
				Destroy(gcGameMng.listObj11[iElementNum].goObj);
				gcGameMng.listObj11.RemoveAt(iElementNum);
				break;
		}
	}

	/// <summary>
	/// g_Item_Manager.cs void setItemExtendsで呼出
	/// </summary>
	/// <param name="strArrArg">アイテム要素番号を含む引数</param>
	public override void setItemChoiceZm (string[] strArrArg){
		// strArrArg[0] is the slot index bound by ctrlIIChoice in getItemExtends, so it always
		// parses as an int.
		int iItemNo = int.Parse(strArrArg[0]);
		switch (gcItem.SArr_IIDataType[iItemNo].strItemName)
		{
			case "RoomKey":
				ctrlMyTalkStart(new string[]{"3", "ctrlMyTalkEndZmItem"});
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");
				break;
			case "StairKey":
				ctrlMyTalkStart(new string[]{"4", "ctrlMyTalkEndZmItem"});
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemStairKey");
				break;
			case "Pincers":
				ctrlMyTalkStart(new string[]{"23", "ctrlMyTalkEndZmItem"});
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg4/ZmItem/ZmItemPincers");
				break;
			case "Shampoo":
				ctrlMyTalkStart(new string[]{"24", "ctrlMyTalkEndZmItem"});
				gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg4/ZmItem/ZmItemShampoo");
				break;
		}
		// Parenting after the switch covers all four cases, which each put the zoom item in goTmp.
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		gcAppMng.goTmp = null;
	}

	public void ctrlDeadTap(){
		// Bound in setCommonObjExtendElevatorDoor from state 3 on.
		ctrlMyTalkStart(new string[]{"19"});
	}

	// バッドエンド
	public void ctrlBadEnd(){
		// GoodBad単独でBackingからBGChange
		ctrlChgView(new string[]{"3", "1"});
		// Calling this from ctrlEyeDead repeats the same view change.
		gcView.setNonActiveFooterBtn();

		// 鮮血表示
		MyClass.addMODT(ref gcGameMng.listObj7, "Assassin", gcGameMng.strPrefabPathCommon + "Stg4/View/Stg4Assassin", false, false, false, false, false);
		MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		// scBloodView waits 1 s after the Assassin object appears.
		StartCoroutine("scBloodView");
	}
	private IEnumerator scBloodView(){
		yield return new WaitForSeconds(1);// 1秒間処理を止める
		// Blood effect after 1 s, then ctrlBadEndDisplay is passed 1.5 s.
		setBloodEffect(ref gcGameMng.goPanel1, true);
		ctrlBadEndDisplay(1.5f);
	}

	/// <summary>
	/// g_App_Manager.cs void memoryReleaseで呼出
	/// メモリー解放処理
	/// </summary>
	public void memRelease(){
		// StgBase.cs void memReleaseStgBaseから呼出
		memReleaseStgBase();
	}
}
