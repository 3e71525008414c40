/*
 * Runs one stage of a room-escape game as a StgBase subclass. It places this stage's pickups and
 * zoom views when views change, and it runs a four-digit number lock and a stair door that opens
 * in three taps. Once the stair door leads to room 6 view 1, it plays a culprit-selection screen
 * followed by timed ending sequences. Scene objects are kept as MyObjDataType entries in lists:
 * the shared gcGameMng lists plus the local listCriminalChoice, listEnding and listTrueEnding.
 * Entries are found again by name through MyClass.getMODTTargetNum, and many methods reuse the
 * scratch fields iElementNum and S_MODT. The ending is a chain of coroutines started by name, each
 * waiting fixed seconds; its branch depends on the chosen culprit string, on whether the Pin is
 * used within four seconds, and on the saved end flags in gcAppMng.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MySystem;

/// <summary>
/// Stage logic hooked into StgBase through its overrides. Several public methods here are reached
/// only through method-name strings given to setBm or to talk callbacks, so renaming one means
/// changing the matching string too.
/// </summary>
public class Stg8 : StgBase
{

	/*
	 * プロパティ宣言
	 */

	//部屋１
	//階段ドアの開け閉め
	private bool bStairDoorOpen = false;
	//階段ロック解除状態　0,1,2
	private int iStairDoorState;

	//ゲームクリア
	private bool bGimickClear = false;

	//　ドアの表示変更
	private	int iDisplay1;
	/// <summary>
	/// Together with iDisplay1 and the two fields after it, holds the digit shown on one of the
	/// four lock displays. ctrlStairNumLockInput keeps each value in 0 to 9 by wrapping, and
	/// ctrlZmStairNumLock sets all four back to 0 whenever the lock zoom is built.
	/// </summary>
	private int iDisplay2;
	private int iDisplay3;
	private int iDisplay4;
	//	パスワードの解除
	private string strLockNum = "4274";

	//最後の選択肢
	private bool bChoiceDisplay = false;
	/// <summary>
	/// Set once ctrlCriminalChoice has built the choice grid. After that, ctrlMyTalkEndExtends
	/// stops building the grid and only turns the footer buttons off when later talks end.
	/// </summary>
	private bool bChoiceDisplayEnd = false;
	/// <summary>
	/// Number of culprit buttons currently marked selected. It is capped at 1 while
	/// gcAppMng.iPPNormalEnd is not 1, and at 2 once it is 1; setCriminalInput recomputes it by a
	/// full scan in the second mode.
	/// </summary>
	private	int iCriminalCnt = 0;
	//犯人の選択
	private string strCriminalChoice = "0";
	//答え
	private string strCriminalCorrect1 = "3";
	/// <summary>
	/// The choice string is built by joining button numbers, and a single button is numbered 1 to
	/// 12. This value can therefore only come from two selections, 3 and 9, which setCriminalInput
	/// allows only in the two-selection mode. scHandingEffect compares against it to branch into
	/// the true-ending dialogue.
	/// </summary>
	private string strCriminalCorrect2 = "39";

	//選択肢
	List<MyObjDataType> listCriminalChoice = new List<MyObjDataType>();
	//エンディング
	List <MyObjDataType>listEnding = new List<MyObjDataType>();
	//トゥルーエンディング
	List<MyObjDataType> listTrueEnding = new List<MyObjDataType>();

	/// <summary>
	/// Set by setUsePin when the Pin is spent on the shadow. scEndingNormalWait reads it once,
	/// after its 4-second wait, to choose between the normal route and the bad end.
	/// </summary>
	private	bool bUsePin = false;

	/// <summary>
	/// Scratch index holding the result of the latest getMODTTargetNum lookup. It is overwritten
	/// before each use, so its value only means something right after the lookup that set it.
	/// </summary>
	int iElementNum	= 0;
	/// <summary>
	/// Scratch entry for the add-then-fill pattern used throughout. An empty MyObjDataType is
	/// appended, fetched with getListLast, and filled with a child object found by name. It is then
	/// stored back into the last slot so the list holds the filled fields.
	/// </summary>
	MyObjDataType S_MODT;

	//ステージ選択以外の関数
	/*
	 * 犯人を決める
	 */
	public void ctrlCriminalChoice ()
	{
		// Lays out twelve numbered culprit buttons on goPanel1 as a grid of 3 columns by 4 rows.
		// Columns sit at x -195, 0 and 195, and rows at y 180, 80, -20 and -120. For example, i =
		// 5 lands at (0, 80) and i = 12 at (195, -120).
		Vector3 v3ResultPos = new Vector3 (0, 0, 0);
		for (int i = 1; i <= 12; i++) {
			switch (i) {
			case 1:
				v3ResultPos = new Vector3 (-195, 180, 0);
				break;

			case 2:
				v3ResultPos = new Vector3 (0, 180, 0);				
				break;

			case 3:
				v3ResultPos = new Vector3 (195, 180, 0);				
				break;

			case 4:
				v3ResultPos = new Vector3 (-195, 80, 0);				
				break;

			case 5:
				v3ResultPos = new Vector3 (0, 80, 0);				
				break;

			case 6:
				v3ResultPos = new Vector3 (195, 80, 0);				
				break;

			case 7:
				v3ResultPos = new Vector3 (-195, -20, 0);				
				break;

			case 8:
				v3ResultPos = new Vector3 (0, -20, 0);				
				break;

			case 9:
				v3ResultPos = new Vector3 (195, -20, 0);				
				break;

			case 10:
				v3ResultPos = new Vector3 (-195, -120, 0);				
				break;

			case 11:
				v3ResultPos = new Vector3 (0, -120, 0);				
				break;

			case 12:
				v3ResultPos = new Vector3 (195, -120, 0);				
				break;
			}
			
			// Each button is named CriminalChoice plus its number, so setCriminalInput can find
			// the entry from the number it is given.
			MyClass.addMODT (ref listCriminalChoice, "CriminalChoice" + i.ToString(), gcGameMng.strPrefabPathCommon + "Ending/CriminalChoice/Choice" + i.ToString (), false, true, true, false);
			MyClass.setParrent (ref listCriminalChoice, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), v3ResultPos);
			// The button's argument pair is {number, selected flag}. The flag starts at "0", and
			// setCriminalInput later reads and rewrites it through bmObj.strArrArg.
			MyClass.setBm (ref listCriminalChoice, "setCriminalInput", EnBtnTarget.MainPanel, new string[]{ i.ToString(), "0" });
		}
		/*
		 * 決定ボタン
		 */
		MyClass.addMODT (ref listCriminalChoice, "CriminalDecision", gcGameMng.strPrefabPathCommon + "Ending/CriminalChoice/Decision", false, false, false, false);
		// The decision button is added after all twelve choices, so it is the last list entry. The
		// counting loop in setCriminalInput stops one short of the end to skip it.
		MyClass.setParrent (ref listCriminalChoice, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, -210, 0));
		MyClass.setBm (ref listCriminalChoice, "setCriminalDecision", EnBtnTarget.MainPanel);
		// Marks the grid as built, so ctrlMyTalkEndExtends does not call this method again when a
		// later talk ends.
		bChoiceDisplayEnd = true;
	}

	public void setCriminalInput (string[] strArrArg)
	{
		// strArrArg is the tapped button's {number, flag} pair. The number locates the list entry
		// whose sprite and arguments are changed.
		iElementNum = MyClass.getMODTTargetNum (ref listCriminalChoice, "CriminalChoice" + strArrArg [0]);
		
		// Two-selection mode, used when gcAppMng.iPPNormalEnd is 1: up to two buttons may be on at
		// once.
		if (gcAppMng.iPPNormalEnd == 1) {
			if (listCriminalChoice [iElementNum].bmObj.strArrArg [1] == "0") {
				// A tap on an unselected button while two are already on changes nothing.
				if (iCriminalCnt < 2) {
					GameSE.instance.PlaySE ("COMMON");
					listCriminalChoice [iElementNum].uisObj.spriteName = "selectbutton0_2";

					// Replacing the argument array is what stores the selection state on the
					// button itself.
					listCriminalChoice [iElementNum].bmObj.strArrArg = new string[]{ strArrArg [0], "1" };
				}
			} else {
				GameSE.instance.PlaySE ("COMMON");
				listCriminalChoice [iElementNum].uisObj.spriteName = "selectbutton0_1";

				listCriminalChoice [iElementNum].bmObj.strArrArg = new string[]{ strArrArg [0], "0" };
			}

			// The choice string is rebuilt from scratch by scanning buttons in list order, so it
			// follows button numbers rather than tap order. Selecting 9 and then 3 gives "39".
			// With nothing selected the string stays empty, which setCriminalDecision rejects.
			strCriminalChoice = string.Empty;

			iCriminalCnt = 0;
			for (int i = 0; i < listCriminalChoice.Count - 1; i++) {
				if (listCriminalChoice [i].bmObj.strArrArg [1] == "1") {
					iCriminalCnt++;
					strCriminalChoice += listCriminalChoice [i].bmObj.strArrArg [0];
				}
			}
		} else {
			// Single-selection mode. With nothing selected, the tapped button turns on and its
			// number becomes the choice string.
			if (iCriminalCnt == 0) {
				GameSE.instance.PlaySE ("COMMON");
				iCriminalCnt++;
				listCriminalChoice [iElementNum].uisObj.spriteName = "selectbutton0_2";
				listCriminalChoice [iElementNum].bmObj.strArrArg = new string[] { strArrArg [0],
				"1"
				};
				strCriminalChoice = strArrArg [0];
			} else if (strArrArg [1] == "1") {
				GameSE.instance.PlaySE ("COMMON");
				iCriminalCnt--;
				listCriminalChoice [iElementNum].uisObj.spriteName = "selectbutton0_1";
				listCriminalChoice [iElementNum].bmObj.strArrArg = new string[] { strArrArg [0],
				"0"
				};
				strCriminalChoice = "0";
			}

		}

	}

	//犯人を探す
	public void setCriminalDecision ()
	{
		// No selection, either "0" from a single-mode deselect or an empty string from a two-mode
		// rescan, only plays talk 50 and leaves the grid for another try.
		if (strCriminalChoice == "0" || strCriminalChoice == null || strCriminalChoice == string.Empty) {
			ctrlMyTalkStart (new string[]{ "50" });
			gcView.setNonActiveFooterBtn ();
		} else {
			// Every entry, the decision button included, is destroyed and the list replaced, so
			// the grid cannot be used again after a decision.
			for (int i = 0; i < listCriminalChoice.Count; i++) {
				Object.Destroy (listCriminalChoice [i].goObj);
			}

			listCriminalChoice = new List<MyObjDataType> ();
			Resources.UnloadUnusedAssets ();
				
			// Either correct answer shows the shadow with a button bound to setUsePin and opens a
			// 4-second window. A wrong answer shows the shadow sprite and goes straight to the bad
			// end.
			if (strCriminalChoice == strCriminalCorrect1 || strCriminalChoice == strCriminalCorrect2) {
				MyClass.addMODT (ref listEnding, "Shadow", gcGameMng.strPrefabPathCommon + "Ending/Shadow", false, false, true, false, false);
				MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref listEnding, "setUsePin", EnBtnTarget.MainPanel);
				StartCoroutine("scEndingNormalWait");
			} else {
				MyClass.addMODT (ref listEnding, "Shadow", gcGameMng.strPrefabPathCommon + "Ending/Shadow", false, false, true, false, false);
				MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));		
				iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Shadow");
				listEnding [iElementNum].uisObj.spriteName = "shadow";

				StartCoroutine ("scEndingBad");
			}
		}
	}

	private IEnumerator scEndingNormalWait ()
	{
		yield return new WaitForSeconds (4.0f);

		// The Pin must have been used during the 4-second wait. Otherwise the shadow sprite is
		// shown and the flow joins the same bad end as a wrong answer.
		if (!bUsePin) {
			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Shadow");
			listEnding [iElementNum].uisObj.spriteName = "shadow";

			StartCoroutine ("scEndingBad");
		} else {
			// With the Pin used, the shadow object is destroyed, the music changes and character
			// talk 1 starts with the footer buttons off.
			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Shadow");
			Object.Destroy (listEnding [iElementNum].goObj);
			chgBgm ("kaiwabgm1");
			ctrlCharaTalkStart (new string[]{ "1" });
			gcView.setNonActiveFooterBtn ();
		}
	}

	/// <summary>
	/// Only when gcItem.chkTargetItemChoice("Pin") is true is the Pin charged through setItemCost
	/// and bUsePin set; otherwise the tap changes nothing.
	/// </summary>
	public void setUsePin ()
	{
		//ピンを使う
		if (gcItem.chkTargetItemChoice ("Pin")) {
			gcItem.setItemCost ("Pin");
			bUsePin = true;
		}
	}

	//ノーマルエンドのイベント
	//幽霊が出現
	public void setEndingYuuRei ()
	{
		// Ends the current talk and clears all ending objects first, so listEnding afterwards
		// holds only the two sprites added below.
		ctrlCharaTalkEnd ();
		destroyEnding ();
		ctrlCharaTalkOnlyStart (new string[]{ "34" });
		gcView.setNonActiveFooterBtn ();

		MyClass.addMODT (ref listEnding, "Jimiko", gcGameMng.strPrefabPathCommon + "Ending/EndingJimiko", false, false, true, false, false);
		MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		MyClass.addMODT (ref listEnding, "Yuurei", gcGameMng.strPrefabPathCommon + "Ending/EndingYuurei", false, false, false, true, true);
		MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel1, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));	

		StartCoroutine ("scEndingYuurei");
		GameSE.instance.PlaySE ("Yuurei");
	}

	/// <summary>
	/// Times the ghost scene from setEndingYuuRei. At 0.5 s the Yuurei and background position
	/// tweens start. At 1.6 s talk 35 replaces talk 34 and the Jimiko sprite becomes ed_chara2. At
	/// 3.6 s setHangingEffect takes over.
	/// </summary>
	private IEnumerator scEndingYuurei ()
	{
		yield return new WaitForSeconds (0.5f);

		TweenPosition twpTmp = gcView.goBg.GetComponent <TweenPosition> ();
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Yuurei");
		listEnding [iElementNum].twpObj.enabled = true;
		twpTmp.enabled = true;
		twpTmp = null;

		yield return new WaitForSeconds (1.1f);
		ctrlCharaTalkEndOnly ();
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Jimiko");
		listEnding [iElementNum].uisObj.spriteName = "ed_chara2";
		ctrlCharaTalkOnlyStart (new string[]{ "35" });
		gcView.setNonActiveFooterBtn ();
		yield return new WaitForSeconds (2.0f);
		setHangingEffect ();
	}

	/// <summary>
	/// Replaces all ending objects with the hanging effect on goPanel8. It registers that prefab's
	/// Bar child in listEnding so scHandingEffect can later stop Bar's tween by name.
	/// </summary>
	public void setHangingEffect ()
	{
		ctrlCharaTalkEndOnly ();
		destroyEnding ();
		Resources.UnloadUnusedAssets ();
		MyClass.addMODT (ref listEnding, "HangingEffect", gcGameMng.strPrefabPathCommon + "Ending/HangingEffect");
		MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		GameSE.instance.PlaySE ("SAKEBI");

		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "HangingEffect");

		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "Bar";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition> ();
		listEnding [listEnding.Count - 1] = S_MODT;

		StartCoroutine ("scHandingEffect");
	}

	/// <summary>
	/// Continues the hanging effect. At 1.5 s Bar's tween stops and Leg's starts, at 2.0 s blood is
	/// added on goPanel8, and at 3.5 s the flow branches on the chosen answer.
	/// </summary>
	private IEnumerator scHandingEffect ()
	{
		yield return new WaitForSeconds (1.5f);

		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "Bar");
		listEnding [iElementNum].twpObj.enabled = false;

		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "HangingEffect");

		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "Leg";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition> ();
		S_MODT.twpObj.enabled = true;
		listEnding [listEnding.Count - 1] = S_MODT;

		yield return new WaitForSeconds (0.5f);
		setBloodEffect (ref gcGameMng.goPanel8, true, "Prologue");

		yield return new WaitForSeconds (1.5f);

		// The two-selection answer skips the normal ending. After a fade it clears blood and
		// ending objects and starts true-ending dialogue 36.
		if (strCriminalChoice == strCriminalCorrect2) {
			setFadeInOut ();
			yield return new WaitForSeconds (1.1f);
			chgBgm ("kaiwabgm2");
			destroyEnding ();
			destroyBlood ();
			ctrlCharaTalkStart (new string[]{ "36" });
			gcView.setNonActiveFooterBtn ();
			
		} else {
			// Any other answer builds the normal ending: a fade overlay on goPanel8, new music and
			// the NormalEnding prefab. 1.3 s later the overlay is destroyed and the Text child's
			// position tween starts.
			goGameClearFade = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
			MyClass.setParrent (ref goGameClearFade, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			twaGameClearFade = goGameClearFade.GetComponent<TweenAlpha> ();
			twaGameClearFade.enabled = true;
			yield return new WaitForSeconds (1.1f);
			chgBgm ("normalend");
			destroyBlood ();
			destroyEnding ();
			MyClass.addMODT (ref listEnding, "NormalEnding", gcGameMng.strPrefabPathCommon + "Ending/NormalEnding");
			MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));

			yield return new WaitForSeconds (1.3f);
			Object.Destroy (goGameClearFade);
			goGameClearFade = null;
			twaGameClearFade = null;

		

			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalEnding");
			listEnding.Add (new MyObjDataType ());
			S_MODT = MyClass.getListLast (ref listEnding);
			S_MODT.strObjName = "Text";
			S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
			S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition> ();
			S_MODT.twpObj.enabled = true;
			listEnding [listEnding.Count - 1] = S_MODT;

			// The Text tween runs for 15 seconds before the closing message is set up.
			yield return new WaitForSeconds (15.0f);

			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalEnding");
			listEnding.Add (new MyObjDataType ());
			S_MODT = MyClass.getListLast (ref listEnding);
			S_MODT.strObjName = "NormalMessage";
			S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
			S_MODT.bcObj = S_MODT.goObj.GetComponent<BoxCollider> ();

			// When gcAppMng.iPPNormalEnd is not 1, the message becomes a button calling
			// setNormalMessageEnd. Its collider is only enabled 0.5 s after it appears, so it
			// cannot be tapped sooner.
			if (gcAppMng.iPPNormalEnd != 1) {
				S_MODT.bmObj = S_MODT.goObj.GetComponent<BtnMng> ();
				S_MODT.bmObj.strFuncName = "setNormalMessageEnd";
				S_MODT.bmObj.BtnTarget = EnBtnTarget.MainPanel;
			}

			S_MODT.goObj.SetActive (true);
			S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
			listEnding [listEnding.Count - 1] = S_MODT;

			yield return new WaitForSeconds (0.5f);

			if (gcAppMng.iPPNormalEnd != 1) {
				iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalMessage");
				listEnding [iElementNum].bcObj.enabled = true;
			} else {
				iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalEnding");
				listEnding.Add (new MyObjDataType ());
				S_MODT = MyClass.getListLast (ref listEnding);
				S_MODT.strObjName = "Top";
				S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
				S_MODT.goObj.SetActive (true);
				listEnding [listEnding.Count - 1] = S_MODT;
			}
		
		}




	}

	public void setNormalMessageEnd ()
	{
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalMessage");
		// Fades the message out by reversing its alpha tween; scNormalMessageEnd then shows the
		// follow-up children.
		listEnding [iElementNum].twaObj.PlayReverse ();

		StartCoroutine ("scNormalMessageEnd");
	}

	private IEnumerator scNormalMessageEnd ()
	{
		yield return new WaitForSeconds (0.5f);
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalEnding");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "ReleaseMessage";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.goObj.SetActive (true);
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listEnding [listEnding.Count - 1] = S_MODT;
		// Calls gcPPMng.setPPNormalEnd(1) only after the player has tapped the message, so leaving
		// before the tap does not record the ending here.
		gcPPMng.setPPNormalEnd (1);

		yield return new WaitForSeconds (0.7f);
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "NormalEnding");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "Top";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.goObj.SetActive (true);
		listEnding [listEnding.Count - 1] = S_MODT;
	}

	public void ctrlTrueEndBurue ()
	{
		// First true-ending step: shows TrueBurue on goPanel7 and starts talk 37. gcTalk.goTalkTap
		// is hidden until scBurue turns it back on 1 second later.
		MyClass.addMODT (ref listTrueEnding, "TrueBurue", gcGameMng.strPrefabPathCommon + "Ending/TrueBurue", false, false, true, false, true);
		MyClass.setParrent (ref listTrueEnding, ref gcGameMng.goPanel7, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		StartCoroutine ("scBurue");

		ctrlCharaTalkEnd ();
		ctrlCharaTalkStart (new string[]{ "37" });
		gcView.setNonActiveFooterBtn ();
		gcTalk.goTalkTap.SetActive (false);
	}

	private IEnumerator scBurue ()
	{
		yield return new WaitForSeconds (1.0f);
		gcTalk.goTalkTap.SetActive (true);
	}

	public void ctrlTrueEndBurue2 ()
	{
		// The TrueBurue index is looked up once before the three appends. Each append only adds to
		// the end, so the index stays valid for finding the Overlay, Face and Body children.
		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "TrueBurue");
		listTrueEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listTrueEnding);
		S_MODT.strObjName = "Overlay";
		S_MODT.goObj = listTrueEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listTrueEnding [listTrueEnding.Count - 1] = S_MODT;

		listTrueEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listTrueEnding);
		S_MODT.strObjName = "Face";
		S_MODT.goObj = listTrueEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listTrueEnding [listTrueEnding.Count - 1] = S_MODT;

		listTrueEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listTrueEnding);
		S_MODT.strObjName = "Body";
		S_MODT.goObj = listTrueEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listTrueEnding [listTrueEnding.Count - 1] = S_MODT;

		// Reverses the alpha tweens of all four objects and starts talk 38 with the talk tap
		// hidden. scBurue2 destroys these objects after 1 second.
		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "Face");
		listTrueEnding [iElementNum].twaObj.PlayReverse ();
		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "Body");
		listTrueEnding [iElementNum].twaObj.PlayReverse ();
		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "Overlay");
		listTrueEnding [iElementNum].twaObj.PlayReverse ();

		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "TrueBurue");
		listTrueEnding [iElementNum].twaObj.PlayReverse ();


		ctrlCharaTalkEndOnly ();
		ctrlCharaTalkStart (new string[]{ "38" });
		gcView.setNonActiveFooterBtn ();
		gcTalk.goTalkTap.SetActive (false);
		StartCoroutine ("scBurue2");
	}

	private IEnumerator scBurue2 ()
	{
		yield return new WaitForSeconds (1.0f);
		// Clearing listTrueEnding here leaves it empty before setTrueEndingYuuRei adds new objects
		// to it.
		destroyTrueEnding ();
		gcTalk.goTalkTap.SetActive (true); 


	}

	public void setTrueEndingYuuRei ()
	{
		setFadeInOut ();
		// Starts a fade, then the long true-ending sequence 1.1 s later.
		StartCoroutine ("scTrueEndingYuuRei");
	}

	private IEnumerator scTrueEndingYuuRei ()
	{
		yield return new WaitForSeconds (1.1f);
		destroyTrueEnding ();
		destroyEnding ();

		// Tears down the play scene. Objects tagged DestroySceneChange are destroyed and all
		// fourteen gcGameMng object lists are set to null, so any later code reading them finds
		// null.
		MyClass.setDestroyTargetTag ("DestroySceneChange");

		gcGameMng.listObj1 = null;
		gcGameMng.listObj2 = null;
		gcGameMng.listObj3 = null;
		gcGameMng.listObj4 = null;
		gcGameMng.listObj5 = null;
		gcGameMng.listObj6 = null;
		gcGameMng.listObj7 = null;
		gcGameMng.listObj8 = null;
		gcGameMng.listObj9 = null;
		gcGameMng.listObj10 = null;
		gcGameMng.listObj11 = null;
		gcGameMng.listObj12 = null;
		gcGameMng.listObj13 = null;
		gcGameMng.listObj14 = null;


		Resources.UnloadUnusedAssets ();
		MyClass.addMODT (ref listTrueEnding, "TrueEndYuureiBg", gcGameMng.strPrefabPathCommon + "Ending/TrueEndYuureiBg");
		MyClass.setParrent (ref listTrueEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		MyClass.addMODT (ref listTrueEnding, "TrueEndYuureiSuicide", gcGameMng.strPrefabPathCommon + "Ending/TrueEndYuureiSuicide", false, false, true, false, true);
		MyClass.setParrent (ref listTrueEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		// The index of TrueEndYuureiSuicide is kept for the whole sequence below, since nothing is
		// appended to listTrueEnding in between.
		iElementNum = MyClass.getMODTTargetNum (ref listTrueEnding, "TrueEndYuureiSuicide");

		yield return new WaitForSeconds (2.0f);
		// The same alpha tween is replayed three times, each time reset to its start, with a
		// change 0.7 s into each run. The sprite becomes ed_chara5, then ed_chara6, and the third
		// time the sprite is disabled.
		listTrueEnding [iElementNum].twaObj.ResetToBeginning ();
		listTrueEnding [iElementNum].twaObj.enabled = true;
		yield return new WaitForSeconds (0.7f);
		listTrueEnding [iElementNum].uisObj.spriteName = "ed_chara5";

		yield return new WaitForSeconds (1.5f);
		listTrueEnding [iElementNum].twaObj.ResetToBeginning ();
		listTrueEnding [iElementNum].twaObj.enabled = true;
		yield return new WaitForSeconds (0.7f);
		listTrueEnding [iElementNum].uisObj.spriteName = "ed_chara6";

		yield return new WaitForSeconds (1.5f);
		listTrueEnding [iElementNum].twaObj.ResetToBeginning ();
		listTrueEnding [iElementNum].twaObj.enabled = true;
		yield return new WaitForSeconds (0.7f);
		listTrueEnding [iElementNum].uisObj.enabled = false;

		yield return new WaitForSeconds (1.5f);
		// After the Zan sound and another second, a fade covers the switch to the trueend music
		// and the TrueEndingLog prefab.
		GameSE.instance.PlaySE ("Zan");


		yield return new WaitForSeconds (1.0f);
		setFadeInOut ();
		yield return new WaitForSeconds (1.1f);
		destroyTrueEnding ();
		destroyEnding ();
		chgBgm ("trueend");

		MyClass.addMODT (ref listEnding, "TrueEndingLog", gcGameMng.strPrefabPathCommon + "Ending/TrueEndingLog");
		MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
						
		// Destroys the overlay held in goGameClearFade after 1.3 s, then starts the log's Text
		// tween, which gets 19 seconds before the next fade.
		yield return new WaitForSeconds (1.3f);
		Object.Destroy (goGameClearFade);
		goGameClearFade = null;
		twaGameClearFade = null;


		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueEndingLog");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "Text";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition> ();
		S_MODT.twpObj.enabled = true;
		listEnding [listEnding.Count - 1] = S_MODT;

		yield return new WaitForSeconds (19.0f);

		setFadeInOut ();
		yield return new WaitForSeconds (1.1f);
		destroyTrueEnding ();
		destroyEnding ();

		// Final screen. Its TrueMessage follows the same rule as the normal ending's message,
		// keyed on gcAppMng.iPPTrueEnd instead.
		MyClass.addMODT (ref listEnding, "TrueEnding", gcGameMng.strPrefabPathCommon + "Ending/TrueEnding");
		MyClass.setParrent (ref listEnding, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		yield return new WaitForSeconds (1.3f);

		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueEnding");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "TrueMessage";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.bcObj = S_MODT.goObj.GetComponent<BoxCollider> ();
			
		if (gcAppMng.iPPTrueEnd != 1) {
			S_MODT.bmObj = S_MODT.goObj.GetComponent<BtnMng> ();
			S_MODT.bmObj.strFuncName = "setTrueMessageEnd";
			S_MODT.bmObj.BtnTarget = EnBtnTarget.MainPanel;
		}

		S_MODT.goObj.SetActive (true);
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listEnding [listEnding.Count - 1] = S_MODT;
			
		yield return new WaitForSeconds (0.5f);
			
		if (gcAppMng.iPPTrueEnd != 1) {
			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueMessage");
			listEnding [iElementNum].bcObj.enabled = true;
		} else {
			iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueEnding");
			listEnding.Add (new MyObjDataType ());
			S_MODT = MyClass.getListLast (ref listEnding);
			S_MODT.strObjName = "Top";
			S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
			S_MODT.goObj.SetActive (true);
			listEnding [listEnding.Count - 1] = S_MODT;
		}
	
	}

	public void setTrueMessageEnd ()
	{
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueMessage");
		// Fades the true-end message out and starts scTrueMessageEnd, which records the flag and
		// shows Top.
		listEnding [iElementNum].twaObj.PlayReverse ();
		
		StartCoroutine ("scTrueMessageEnd");
	}
	
	private IEnumerator scTrueMessageEnd ()
	{
		yield return new WaitForSeconds (0.5f);
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueEnding");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "ReleaseMessage";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.goObj.SetActive (true);
		S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
		listEnding [listEnding.Count - 1] = S_MODT;
		// Recorded only after the message tap, the same as setPPNormalEnd in scNormalMessageEnd.
		// Here the wait before Top is 0.5 s rather than 0.7 s.
		gcPPMng.setPPTrueEnd (1);
		
		yield return new WaitForSeconds (0.5f);
		iElementNum = MyClass.getMODTTargetNum (ref listEnding, "TrueEnding");
		listEnding.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref listEnding);
		S_MODT.strObjName = "Top";
		S_MODT.goObj = listEnding [iElementNum].goObj.transform.FindChild (S_MODT.strObjName).gameObject;
		S_MODT.goObj.SetActive (true);
		listEnding [listEnding.Count - 1] = S_MODT;
	}

	public void destroyTrueEnding ()
	{
		// Destroys every tracked true-ending object and starts a fresh list, so later name lookups
		// in listTrueEnding only see objects added after this call. An empty list is simply
		// replaced.
		for (int i = 0; i < listTrueEnding.Count; i++) {
			Object.Destroy (listTrueEnding [i].goObj);
		}

		listTrueEnding = new List<MyObjDataType> ();
		Resources.UnloadUnusedAssets ();
	}

	public void destroyEnding ()
	{
		// Same teardown for listEnding; the ending coroutines call it before each new stage of the
		// ending is built.
		for (int i = 0; i < listEnding.Count; i++) {
			Object.Destroy (listEnding [i].goObj);
		}

		listEnding = new List<MyObjDataType> ();
		Resources.UnloadUnusedAssets ();
	}

	private IEnumerator scEndingBad ()
	{
		// Bad-end path. Blood appears on goPanel1 at 0.5 s; at 1.7 s a fade overlay is added on
		// goPanel8 and gcAdsMng.setImIconView(true) is called; then scBadEnd continues.
		yield return new WaitForSeconds (0.5f);
		setBloodEffect (ref gcGameMng.goPanel1, true, "Prologue");
		yield return new WaitForSeconds (1.2f);
		goGameClearFade = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
		twaGameClearFade = goGameClearFade.GetComponent<TweenAlpha> ();
		MyClass.setParrent (ref goGameClearFade, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		twaGameClearFade.enabled = true;
		gcAdsMng.setImIconView (true);

		StartCoroutine ("scBadEnd");
	}
	
	private IEnumerator scBadEnd ()
	{
		// 1.1 s into the fade, switches to game-over music, destroys DestroySceneChange-tagged
		// objects, places the GameOver prefab on goPanel8 and deactivates goAllNone.
		yield return new WaitForSeconds (1.1f);
		chgBgm ("gameover");
		MyClass.setDestroyTargetTag ("DestroySceneChange");
		Resources.UnloadUnusedAssets ();
		goGameClear = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/GameOver");
		MyClass.setParrent (ref goGameClear, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
		gcGameMng.goAllNone.SetActive (false);
	}

	//抽象メソッド		
	public override void ctrlChgViewExtend ()
	{
		// Runs after a view change. In room 5, three view and passage pairs each place one photo
		// button in their own gcGameMng list, unless that photo is already owned. The lists
		// (listObj11 for Photo3, listObj9 for Photo4, listObj10 for Photo2) must match the ones
		// getItemExtends removes from.
		if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 3 && gcGameMng.iPassageViewNum == 1) {

			if (!gcItem.chkTargetItemGet ("Photo3")) {
				MyClass.addMODT (ref gcGameMng.listObj11, "Photo3", gcGameMng.strPrefabPathCommon + "Stg8/View/Stg8Photo3");
				MyClass.setParrent (ref gcGameMng.listObj11, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj11, "getItem", EnBtnTarget.MainPanel, new string[]{ "Photo3" });
			}
		} else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 1 && gcGameMng.iPassageViewNum == 2) {
			if (!gcItem.chkTargetItemGet ("Photo4")) {
				MyClass.addMODT (ref gcGameMng.listObj9, "Photo4", gcGameMng.strPrefabPathCommon + "Stg8/View/Stg8Photo4");
				MyClass.setParrent (ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[]{ "Photo4" });
			}
		} else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 2 && gcGameMng.iPassageViewNum == 3) {
			if (!gcItem.chkTargetItemGet ("Photo2")) {
				MyClass.addMODT (ref gcGameMng.listObj10, "Photo2", gcGameMng.strPrefabPathCommon + "Stg8/View/Stg8Photo2");
				MyClass.setParrent (ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
				MyClass.setBm (ref gcGameMng.listObj10, "getItem", EnBtnTarget.MainPanel, new string[]{ "Photo2" });
			}
		} else if (gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1) {
			//ゲームクリア
			bGimickClear = true;
			// Reaching room 6 view 1 ends the puzzle part: bGimickClear is set and talk 48 starts.
			// When that talk ends, ctrlMyTalkEndExtends begins the fade toward the culprit choice.
			ctrlMyTalkStart (new string[]{ "48" });
			gcView.setNonActiveFooterBtn ();
		}
	}

	public override void ctrlMyTalkEndExtends ()
	{
		//欠片を集めた後の処理
		if (!bChoiceDisplay && bGimickClear) {
			goGameClearFade = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
			twaGameClearFade = goGameClearFade.GetComponent<TweenAlpha> ();
			MyClass.setParrent (ref goGameClearFade, ref gcGameMng.goPanel8, new Vector3 (1, 1, 1), new Vector3 (0, 0, 0));
			twaGameClearFade.enabled = true;
			StartCoroutine ("scFade");
		 } else if (bChoiceDisplay && !bChoiceDisplayEnd) {
			ctrlCriminalChoice ();
		} else if (bChoiceDisplayEnd) {
			gcView.setNonActiveFooterBtn ();
		}
	}

	private IEnumerator scFade ()
	{
		// At 1.1 s switches to view 7/1 under the fade; at 2.0 s removes the fade and starts talk
		// 49. bChoiceDisplay is set only now, so the next talk end builds the grid.
		yield return new WaitForSeconds (1.1f);
		ctrlChgView (new string[]{ "7", "1" });
		gcView.setNonActiveFooterBtn ();

		yield return new WaitForSeconds (0.9f);

		Object.Destroy (goGameClearFade);
		goGameClearFade = null;
		twaGameClearFade = null;
		ctrlMyTalkStart (new string[]{ "49" });
		gcView.setNonActiveFooterBtn ();
		bChoiceDisplay = true;
	}

	public override void ctrlRoomDoor ()
	{
		// Passages 1, 2 and 3 all open the room door the same way; any other passage number does
		// nothing.
		switch (gcGameMng.iPassageViewNum) {
		case 1:
			setRoomDoorOpen ();
			break;
		case 2:
			setRoomDoorOpen ();
			break;
		case 3:
			setRoomDoorOpen ();
			break;
		}
	}

	//ズームの中身
	public override void ctrlZmInGroove ()
	{
		//ズームのフレーム
		MyClass.addMODT (ref gcGameMng.listObjZm, "ZmGroove", gcGameMng.strPrefabPathCommon + "Common/Zm/ZmGroove");
		MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
		// The Pin zoom appears only in room 1 view 1, and only until the Pin is owned.
		if (gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 1 && !gcItem.chkTargetItemGet ("Pin")) {
			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmPin", gcGameMng.strPrefabPathCommon + "Stg8/Zm/Stg8ZmPin");
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{ "Pin" });
		}


	}

	//ダストシューターのドアのズームイン後の処理OK
	public override void setDustChuteDoorOpen ()
	{
		// Removes the closed door from the zoom list. If Photo1 is not yet owned, it then shows it
		// in the zoom; getItemExtends removes ZmPhoto1 from this same list.
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmDustChuteDoor");
		GameSE.instance.PlaySE ("DustChute");
		Object.Destroy (gcGameMng.listObjZm [iElementNum].goObj);
		gcGameMng.listObjZm.RemoveAt (iElementNum);

		if (!gcItem.chkTargetItemGet ("Photo1")) {
			MyClass.addMODT (ref gcGameMng.listObjZm, "ZmPhoto1", gcGameMng.strPrefabPathCommon + "Stg8/Zm/Stg8ZmPhoto1", false, false, true, true, false);
			MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			MyClass.setBm (ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[]{ "Photo1" });
		}
	}

	public override void setCommonObjExtendStairDoor ()
	{
		// Rebuilds the stair door each time its view is built, restoring its look from
		// bStairDoorOpen and iStairDoorState. The door itself is a button calling ctrlStairDoor.
		MyClass.addMODT (ref gcGameMng.listObj3, "StairDoorLock", gcGameMng.strPrefabPathCommon + "Stg8/View/Stg8StairDoorLock", false, false, true, true, false);
		MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
		MyClass.setBm (ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel);
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");

		gcGameMng.listObj3.Add (new MyObjDataType ());
		S_MODT = MyClass.getListLast (ref gcGameMng.listObj3);
		S_MODT.strObjName = "KeyLock";
		S_MODT.goObj = gcGameMng.listObj3 [iElementNum].goObj.transform.FindChild ("KeyLock").gameObject;
		gcGameMng.listObj3 [gcGameMng.listObj3.Count - 1] = S_MODT;

		// Once the number lock is solved, KeyLock is deleted right after being registered, so the
		// rebuilt door never shows it.
		if (bStairDoorOpen) {
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "KeyLock");
			Object.Destroy (gcGameMng.listObj3 [iElementNum].goObj);
			gcGameMng.listObj3.RemoveAt (iElementNum);
		}

		gcGameMng.listObj3.Add (new MyObjDataType ());
		// BarLock is registered with its sprite so both setCommonObjExtendStairDoor and
		// ctrlStairDoor can swap it by name.
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
		S_MODT = MyClass.getListLast (ref gcGameMng.listObj3);
		S_MODT.strObjName = "BarLock";
		S_MODT.goObj = gcGameMng.listObj3 [iElementNum].goObj.transform.FindChild ("BarLock").gameObject;
		S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite> ();
		gcGameMng.listObj3 [gcGameMng.listObj3.Count - 1] = S_MODT;

		if (bStairDoorOpen) {
			// State 1 shows the bar undone. State 2 also shows the open door and adds
			// R1V3StairMove, matching what ctrlStairDoor built. State 0 keeps the prefab's look.
			switch (iStairDoorState) {
			case 1:
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_door2";

				break;
			case 2:
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_door3";
				MyClass.addMODT (ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove");
				MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
				break;
			}	
		}
	}

	public override void ctrlStairDoorKeyLock()
	{
		// Opens the number-lock zoom only while the door is still locked.
		if (!bStairDoorOpen) {
			ctrlZmIn (new string[]{
				"NumLock"
			});
		}
	}

	public override void ctrlZmStairNumLock ()
	{
		// Builds the lock zoom and registers Display1 to Display4, children of its Display object,
		// with their button and sprite, so ctrlStairNumLockInput can update them by name.
		MyClass.addMODT (ref gcGameMng.listObjZm, "ZmNumLock", gcGameMng.strPrefabPathCommon + "Stg8/Zm/ZmStairLock");
		MyClass.setParrent (ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));

		S_MODT = MyClass.getListLast (ref gcGameMng.listObjZm);
		// gcAppMng.goTmp is used only as a holder for the Display parent while its four children
		// are looked up.
		gcAppMng.goTmp = S_MODT.goObj.transform.FindChild ("Display").gameObject;

		for (int i = 1; i <= 4; i++) {
			gcGameMng.listObjZm.Add (new MyObjDataType ());
			S_MODT = MyClass.getListLast (ref gcGameMng.listObjZm);
			S_MODT.strObjName = "Display" + i;
			S_MODT.goObj = gcAppMng.goTmp.transform.FindChild (S_MODT.strObjName).gameObject;
			S_MODT.bmObj = S_MODT.goObj.GetComponent<BtnMng> ();
			S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite> ();
			gcGameMng.listObjZm [gcGameMng.listObjZm.Count - 1] = S_MODT;
		}
			
		// Digits restart at 0 every time the zoom opens, so a partly entered code is lost on zoom
		// out.
		iDisplay1 = 0;
		iDisplay2 = 0;
		iDisplay3 = 0;
		iDisplay4 = 0;
	}

	public override void ctrlZmOutExtend ()
	{
		
	}

	public void ctrlStairNumLockInput (string[] strArrArg)
	{
		GameSE.instance.PlaySE ("Number");
		// strArrArg is {direction, display number}. "up" adds one, with 9 wrapping to 0; any other
		// direction subtracts one, with 0 wrapping to 9. The display sprite becomes "number" plus
		// the new digit, so display 2 at 9 pressed up shows number0.
		if (strArrArg [0] == "up") {
			switch (strArrArg [1]) {
			case "1":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (iDisplay1 < 9) {
					iDisplay1++;
				} else {
					iDisplay1 = 0;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay1;
				break;
			case "2":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (iDisplay2 < 9) {
					iDisplay2++;
				} else {
					iDisplay2 = 0;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay2;
				break;
			case "3":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (iDisplay3 < 9) {
					iDisplay3++;
				} else {
					iDisplay3 = 0;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay3;
				break;
			case "4":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (iDisplay4 < 9) {
					iDisplay4++;
				} else {
					iDisplay4 = 0;
				}
				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay4;
				break;
			}
		} else {
			switch (strArrArg [1]) {
			case "1":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (0 < iDisplay1) {
					iDisplay1--;
				} else {
					iDisplay1 = 9;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay1;
				break;
			case "2":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);
				if (0 < iDisplay2) {
					iDisplay2--;
				} else {
					iDisplay2 = 9;
				}
						
				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay2;
				break;
			case "3":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);
				if (0 < iDisplay3) {
					iDisplay3--;
				} else {
					iDisplay3 = 9;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay3;
				break;
			case "4":
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "Display" + strArrArg [1]);

				if (0 < iDisplay4) {
					iDisplay4--;
				} else {
					iDisplay4 = 9;
				}

				gcGameMng.listObjZm [iElementNum].uisObj.spriteName = "number" + iDisplay4;
				break;
			}
		}

		// Checked after every press: the four digits are joined as text and compared with
		// strLockNum, so displays set to 1, 2, 3, 4 give "1234". On a match the door is marked
		// open, KeyLock is removed from listObj3 and the zoom closes.
		if (strLockNum == iDisplay1.ToString () + iDisplay2.ToString () + iDisplay3.ToString () + iDisplay4.ToString ()) {
			GameSE.instance.PlaySE ("SDUnlock1");
			bStairDoorOpen = true;
			iElementNum =  MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "KeyLock");
			Object.Destroy (gcGameMng.listObj3 [iElementNum].goObj);
			gcGameMng.listObj3.RemoveAt (iElementNum);
			ctrlZmOut ();
		}
	}

	public override void ctrlStairDoor ()
	{
		if (bStairDoorOpen) {
			// After unlocking, the first tap undoes the bar (state 0 to 1) and the second opens
			// the door and adds R1V3StairMove (1 to 2). Later taps request view 6/1, the pair that
			// ctrlChgViewExtend treats as stage clear.
			switch (iStairDoorState) {
			case 0:
				iStairDoorState++;
				GameSE.instance.PlaySE ("SDUnlock2");
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "BarLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_door2";

				break;
			case 1:
				GameSE.instance.PlaySE ("SDOpen");
				iStairDoorState++;
				iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj3, "StairDoorLock");
				gcGameMng.listObj3 [iElementNum].uisObj.spriteName = "stg00_bg3_1_door3";
				MyClass.addMODT (ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove");
				MyClass.setParrent (ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
				break;
			default:
				ctrlChgView (new string[]{ "6", "1" });
				break;
			}
		} else {
			// While the number lock is unsolved, a tap on the door only closes it and starts talk
			// 1.
			setStairDoorClose ();
			ctrlMyTalkStart (new string[]{ "1" });
			gcView.setNonActiveFooterBtn ();
		}
	}

	//名前板を引き出し開ける
	public override void ctrlNamepanel ()
	{
		// Slides the nameplate out with its position tween.
		int iNameplateNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj8, "Nameplate");
		GameSE.instance.PlaySE ("HYOUSATSU");
		gcGameMng.listObj8 [iNameplateNum].twpObj.enabled = true;

		// The memory card is offered only when gcAppMng.iPPNormalEnd is 1, in passage 3, and while
		// gallery slot 6 still reads "0". Its button passes "7" to getMemoryCard.
		if (gcAppMng.iPPNormalEnd == 1 && gcGameMng.iPassageViewNum == 3 && gcAppMng.strArrGalleryState [6] == "0") {
			MyClass.addMODT (ref gcGameMng.listObj8, "MemoryCard",gcGameMng.strPrefabPathCommon + "Stg8/View/Stg8MemoryCard");
			MyClass.setParrent (ref gcGameMng.listObj8, ref gcGameMng.goPanel1, new Vector3(1, 1, 1), new Vector3 (-20, 0, 0));
			MyClass.setBm (ref gcGameMng.listObj8, "getMemoryCard",EnBtnTarget.MainPanel, new string[]{"7"});
		}
	}

	public override void getMemoryCardExtends ()
	{
		// Removes the taken card from listObj8 so the nameplate view no longer shows it.
		iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj8, "MemoryCard");
		Object.Destroy (gcGameMng.listObj8 [iElementNum].goObj);
		gcGameMng.listObj8.RemoveAt (iElementNum);
	}

	public override void getItemExtends (int iItemNo, string[] strArrArg)
	{
		// Each case fills inventory slot iItemNo. It names the slot, places the icon on goPanel6
		// at the slot's position bound to ctrlIIChoice, and shows the zoomed item on goPanel3. It
		// then starts the item's talk with ctrlMyTalkEndZmItem and the slot number, and deletes
		// the picked-up object from the list it was placed in.
		switch (strArrArg[0]) {
		case "Photo1":
			gcItem.SArr_IIDataType [iItemNo].strItemName = "Photo1";
			gcItem.SArr_IIDataType [iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIPhoto1");
			MyClass.setParrent (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), gcItem.SArr_IIDataType [iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{ iItemNo.ToString () });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto1");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;
			ctrlMyTalkStart (new string[]{ "43", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

			// Photo1 and Pin were placed in the zoom list, so they are removed from listObjZm; the
			// other photos come out of their view lists.
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmPhoto1");
			Object.Destroy (gcGameMng.listObjZm [iElementNum].goObj);
			gcGameMng.listObjZm.RemoveAt (iElementNum);
			break;

		case "Photo2":
			gcItem.SArr_IIDataType [iItemNo].strItemName = "Photo2";
			gcItem.SArr_IIDataType [iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIPhoto2");
			MyClass.setParrent (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), gcItem.SArr_IIDataType [iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{ iItemNo.ToString () });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto2");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;
			ctrlMyTalkStart (new string[]{ "44", "ctrlMyTalkEndZmItem", iItemNo.ToString() });
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj10, "Photo2");
			Object.Destroy (gcGameMng.listObj10 [iElementNum].goObj);
			gcGameMng.listObj10.RemoveAt (iElementNum);
			break;
		case "Photo3":
			gcItem.SArr_IIDataType [iItemNo].strItemName = "Photo3";
			gcItem.SArr_IIDataType [iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIPhoto3");
			MyClass.setParrent (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), gcItem.SArr_IIDataType [iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{ iItemNo.ToString () });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto3");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;
			ctrlMyTalkStart (new string[]{ "45", "ctrlMyTalkEndZmItem", iItemNo.ToString() });
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj11, "Photo3");
			Object.Destroy (gcGameMng.listObj11 [iElementNum].goObj);
			gcGameMng.listObj11.RemoveAt (iElementNum);
			break;
		case "Photo4":
			gcItem.SArr_IIDataType [iItemNo].strItemName = "Photo4";
			gcItem.SArr_IIDataType [iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIPhoto4");
			MyClass.setParrent (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), gcItem.SArr_IIDataType [iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{ iItemNo.ToString () });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto4");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;
			ctrlMyTalkStart (new string[]{ "46", "ctrlMyTalkEndZmItem", iItemNo.ToString() });
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObj9, "Photo4");
			Object.Destroy (gcGameMng.listObj9 [iElementNum].goObj);
			gcGameMng.listObj9.RemoveAt (iElementNum);
			break;
		case "Pin":
			gcItem.SArr_IIDataType [iItemNo].strItemName = "Pin";
			gcItem.SArr_IIDataType [iItemNo].goIIObj = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "ItemIcon/IIPin");
			MyClass.setParrent (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), gcItem.SArr_IIDataType [iItemNo].v3IIPos);
			MyClass.setBm (ref gcItem.SArr_IIDataType [iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[]{ iItemNo.ToString () });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPin");
			MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
			gcAppMng.goTmp = null;
			ctrlMyTalkStart (new string[]{ "47", "ctrlMyTalkEndZmItem", iItemNo.ToString() });
			iElementNum = MyClass.getMODTTargetNum (ref gcGameMng.listObjZm, "ZmPin");
			Object.Destroy (gcGameMng.listObjZm [iElementNum].goObj);
			gcGameMng.listObjZm.RemoveAt (iElementNum);
			break;

		}
	}

	public override void setItemChoiceZm (string[] strArrArg)
	{
		// strArrArg[0] is the inventory slot number, and that slot's item name chooses the talk
		// and zoom prefab. Photo zooms get a ctrlPhotoTap button carrying the photo number; the
		// Pin zoom gets no button.
		int iTmp = int.Parse(strArrArg [0]);

		switch (gcItem.SArr_IIDataType[iTmp].strItemName) {
		case "Photo1":
			ctrlMyTalkStart (new string[]{ "43", "ctrlMyTalkEndZmItem" });
			ctrlZmItemTap ();
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto1");
			MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTap", EnBtnTarget.MainPanel, new string[]{ "1" });
			break;

		case "Photo2":
			ctrlMyTalkStart (new string[]{ "44", "ctrlMyTalkEndZmItem" });
			ctrlZmItemTap ();
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto2");
			MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTap", EnBtnTarget.MainPanel, new string[]{ "2" });
			break;

		case "Photo3":
			ctrlMyTalkStart (new string[]{ "45", "ctrlMyTalkEndZmItem" });
			ctrlZmItemTap ();
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto3");
			MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTap", EnBtnTarget.MainPanel, new string[]{ "3" });
			break;

		case "Photo4":
			ctrlMyTalkStart (new string[]{ "46", "ctrlMyTalkEndZmItem" });
			ctrlZmItemTap ();
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPhoto4");
			MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTap", EnBtnTarget.MainPanel, new string[]{ "4" });
			break;

		case "Pin":
			ctrlMyTalkStart (new string[]{ "47", "ctrlMyTalkEndZmItem" });
			gcAppMng.goTmp = MyClass.setInstantiate (gcGameMng.strPrefabPathCommon + "Stg8/ZmItem/ZmItemPin");
			break;
		}
		// Whatever the case created is parented to goPanel8 here, after the switch, and the holder
		// is cleared.
		MyClass.setParrent (ref gcAppMng.goTmp, ref gcGameMng.goPanel8, new Vector3(1, 1, 1), new Vector3 (0, 0, 0));
		gcAppMng.goTmp = null;
	}

	public void ctrlZmItemTap ()
	{
	}

	public void ctrlPhotoTap (string[] strArrArg)
	{
		GameSE.instance.PlaySE ("COMMON");

		UISprite tmp = null;
		// Finds the zoomed photo by its instantiated clone name: "3" finds ZmItemPhoto3(Clone) and
		// shows stg07_item_photo3_2. The button is then rebound to ctrlPhotoTapBack with the same
		// arguments, so taps alternate.
		gcAppMng.goTmp = GameObject.Find ("ZmItemPhoto" + strArrArg [0] + "(Clone)");
		tmp = gcAppMng.goTmp.GetComponent<UISprite> ();
		tmp.spriteName = "stg07_item_photo" + strArrArg [0] + "_2";
		MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTapBack", EnBtnTarget.MainPanel, strArrArg);
		gcAppMng.goTmp = null;
		tmp = null;
	}

	public void ctrlPhotoTapBack (string[] strArrArg)
	{
		GameSE.instance.PlaySE ("COMMON");

		UISprite tmp = null;
		// Reverse of ctrlPhotoTap: restores the _1 sprite and rebinds the button to ctrlPhotoTap.
		gcAppMng.goTmp = GameObject.Find ("ZmItemPhoto" + strArrArg [0] + "(Clone)");
		tmp = gcAppMng.goTmp.GetComponent<UISprite> ();
		tmp.spriteName = "stg07_item_photo" + strArrArg [0] + "_1";
		MyClass.setBm (ref gcAppMng.goTmp, "ctrlPhotoTap", EnBtnTarget.MainPanel, strArrArg);
		gcAppMng.goTmp = null;
		tmp = null;
	}

	//メモリーの解放
	public void memRelease ()
	{
		// Memory is released through the StgBase routine alone; this stage adds no cleanup of its
		// own.
		memReleaseStgBase ();
	}
}
