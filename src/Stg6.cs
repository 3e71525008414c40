/*
 * Runs stage 6 of a room-to-room puzzle game on top of StgBase. Each time a view is built,
 * ctrlChgViewExtend picks a branch from the playing room and view numbers plus
 * gcGameMng.iPassageViewNum, adds prefabs to the shared object lists and binds buttons by method
 * name ("ctrlFlowerpot", "getItem", "ctrlVerandaMove" and others) to methods of this class.
 * Progress is kept in private flags and two counters (iTalkState and iStairDoorState), so a
 * rebuilt view shows the state the player left it in. Taps and item use change those flags and
 * either edit the live list entries or reload the view through ctrlChgView. Picked-up items pass
 * through getItemExtends, which builds the inventory icon and zoom view and removes the scene
 * prop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stg6
/// </summary>
public class Stg6 : StgBase {
    /// <summary>
    /// Set the first time the room key opens the door in passage view 2. After that the door opens
    /// with nothing selected, and R1V2 no longer spawns the key prop.
    /// </summary>
    private bool bUseRoomKey;       // 部屋の鍵を使用したか？
    /// <summary>
    /// Read only in the R5V1 branch, together with whether the axe is held, to decide whether the
    /// axe prop is spawned.
    /// </summary>
    private bool bUseAx;            // 斧を使用したか？
    /// <summary>
    /// Set by ctrlFlowerpot. When true, R1V2 places the pot 60 units to the left and binds no
    /// button, so a rebuilt view keeps the examined state.
    /// </summary>
    private bool bFlowerPot;        // 鉢植え
    /// <summary>
    /// Set when the axe is used on the veranda stain. It picks which of the two passage-2 branches
    /// builds view R5V4.
    /// </summary>
    private bool bVerandaBreak;     // ベランダ染みがり

    /// <summary>
    /// Set when the axe knocks off the padlock. Until then, ctrlStairDoor only plays the closed
    /// response, and the rebuild keeps the KeyLock child.
    /// </summary>
    private bool bStairDoorOpen;    // 階段の扉を開けられた？
    /// <summary>
    /// Advanced one step per tap, and only by ctrlStairDoor while bStairDoorOpen is true.
    /// setCommonObjExtendStairDoor reads it to restore the door sprites.
    /// </summary>
    private int iStairDoorState;    // 階段の扉のState
                                    // 0 = 鍵をあけていない,　1 = 南京錠を外した状態,　2 = 扉が開いた状態

    private bool bTalkGal;          // 少女と話したか？
    /// <summary>
    /// Ordering of the story. It is 0 before the first R1V2 talk, 1 after it, 2 after talk "9" in
    /// R6V1, and 3 after talk "14" that follows the girl's cut-in. From 2 upward the body appears
    /// behind the dust chute door, and below 2 the standing character shows in R3V1.
    /// </summary>
    private int iTalkState;         // 会話のState

    /// <summary>
    /// Each flag is set just before its cut-in starts, so each cut-in plays once. ctrlDeadCutInEnd
    /// branches on the pair to choose the talk that follows.
    /// </summary>
    private bool bDeadLookGal;      // 少女がDeadを見たか？
    private bool bDeadLookDog;      // 犬がdeadを見たか？

    /// <summary>
    /// Scratch index shared by many methods. It is valid only right after its lookup, because the
    /// Add and RemoveAt calls on the lists shift positions.
    /// </summary>
    private int iElementNum;
    /// <summary>
    /// Scratch copy of a list entry. Every edit to it is written back into the list slot it came
    /// from before the code moves on.
    /// </summary>
    private MyObjDataType S_MODT;        // S_MODT

    public Stg6() { }

    /// <summary>
    /// Only talk number 1 is acted on; any other number is ignored. Once bTalkGal is true, R3V1
    /// stops placing the standing character.
    /// </summary>
    public override void setStandFlg(int iTalkNo) {
        if(iTalkNo == 1) {
                bTalkGal = true;
        }
    }

    /// <summary>
    /// ctrlChgViewのStg拡張処理(インゲーム)
    /// </summary>
    public override void ctrlChgViewExtend() {
        // R1V2 集積所
        if(gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 2) {
	        // setParrent and setBm are given only the list and directly follow their addMODT, so
	        // each pair acts on the entry just added. Keep each group of calls in order.
	        MySystem.MyClass.addMODT(ref gcGameMng.listObj2, "Rubble", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6Rubble", false, false, false, false, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.0f, 0.0f, 0.0f));

	        MySystem.MyClass.addMODT(ref gcGameMng.listObj2, "FlowerPot", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6Flowerpot", false, false, false, true, false);
            // 鉢植えを調べていない場合は処理を入れる
            if(!bFlowerPot) {
                // Not yet examined: the pot is placed at the origin and bound to ctrlFlowerpot.
                MySystem.MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj2, "ctrlFlowerpot", EnBtnTarget.MainPanel, null, false);
            }
            // 鉢植えを調べた場合は位置をずらす
            else {
                // Already examined: the pot is offset to x = -60 and has no button, so further
                // taps do nothing.
                MySystem.MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(-60f, 0f, 0f));
            }


            // 部屋の鍵を使用してない + 部屋の鍵を所持していなければ
            if(!bUseRoomKey && !gcItem.chkTargetItemGet("RoomKey")) {
	            MySystem.MyClass.addMODT(ref gcGameMng.listObj2, "RoomKey", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6RoomKey", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj2, "getItem", EnBtnTarget.MainPanel, new string[] { "RoomKey" }, false);
            }

            // 初回はすぐ会話する
            if(iTalkState == 0) {
                // The first arrival starts talk "6" with the footer buttons disabled. Moving
                // iTalkState to 1 stops the talk from repeating and enables talk "9" in R6V1.
                ctrlCharaTalkStart(new string[] { "6" });
                gcView.setNonActiveFooterBtn();
                iTalkState = 1;
            }
        }
        // R1V3 取調室
        else if(gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 3) {
        }
        // R5V1 エレベーター
        else if(gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 1 && gcGameMng.iPassageViewNum == 1) {
            // 斧を使っていない場合は処理を入れる
            if(!bUseAx && !gcItem.chkTargetItemGet("Ax")) {
	            // The room 5 views are told apart by iPassageViewNum as well as by view number.
	            // The axe is skipped once held or once bUseAx is set.
	            MySystem.MyClass.addMODT(ref gcGameMng.listObj9, "Ax", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6Ax", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[] { "Ax" }, false);
            }
            // ドライバーを所持していない場合は処理を入れる
            if(!gcItem.chkTargetItemGet("Driver")) {
	            // The driver check looks only at whether it is held, so it reappears only while
	            // the item is not held.
	            MySystem.MyClass.addMODT(ref gcGameMng.listObj9, "Driver", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6Driver", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[] { "Driver" }, false);
            }

        }

        // R5V4 渡り廊下
        else if(gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 4 && gcGameMng.iPassageViewNum == 2) {
	        // Left-hand passage. The VerandaBreak prefab is added in both states, and the branches
	        // below differ only in its button and its children.
	        MySystem.MyClass.addMODT(ref gcGameMng.listObj12, "VerandaBreak", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6VerandaBreak", false, true, false, false, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObj12, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));

            // ベランダの染みが割れていない状態
            if(!bVerandaBreak) {
                // Unbroken: a tap goes to ctrlVerandaBreak. The lookup happens before the Add
                // below, which is safe because Add appends at the end.
                MySystem.MyClass.setBm(ref gcGameMng.listObj12, "ctrlVerandaBreak", EnBtnTarget.MainPanel, null, false);
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "VerandaBreak");

                // ベランダの割れ目の処理を自作
                gcGameMng.listObj12.Add(new MyObjDataType());
                // An empty entry is appended, fetched as the last element, filled, then written
                // back to the last slot. The stain's "Break" child becomes its own entry,
                // "VBreak", so scVerandaBreak can find it by name. Here it is not activated.
                S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj12);
                S_MODT.strObjName = "VBreak";
                // The prefab must have a child named "Break", because FindChild's result is
                // dereferenced at once.
                S_MODT.goObj = gcGameMng.listObj12[iElementNum].goObj.transform.FindChild("Break").gameObject;
                gcGameMng.listObj12[gcGameMng.listObj12.Count - 1] = S_MODT;
            }

            // ベランダの染みが割れている場合
            else {
                // Broken: a tap moves along the passage instead. The "Break" child is registered
                // and switched on, and a VerandaMove prop is added at (0, -50).
                MySystem.MyClass.setBm(ref gcGameMng.listObj12, "ctrlVerandaMove", EnBtnTarget.MainPanel, null, false);
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "VerandaBreak");

                gcGameMng.listObj12.Add(new MyObjDataType());
                S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj12);
                S_MODT.strObjName = "VBreak";
                S_MODT.goObj = gcGameMng.listObj12[iElementNum].goObj.transform.FindChild("Break").gameObject;
                S_MODT.goObj.SetActive(true);
                gcGameMng.listObj12[gcGameMng.listObj12.Count - 1] = S_MODT;

	            MySystem.MyClass.addMODT(ref gcGameMng.listObj12, "VerandaMove", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6VerandaMove", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj12, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, -50f, 0f));
            }
        }
        // R5V4 渡り廊下(右側)
        else if(gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 4 && gcGameMng.iPassageViewNum == 3) {
            // backGroundを180°回転
            MySystem.MyClass.setLocalRotate(ref gcView.goBg, new Vector3(0f, 180f, 0f));

	        MySystem.MyClass.addMODT(ref gcGameMng.listObj12, "VerandaBreak", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6VerandaBreak", false, true, false, false, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObj12, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
            MySystem.MyClass.setBm(ref gcGameMng.listObj12, "ctrlVerandaMove", EnBtnTarget.MainPanel, null, false);            
            // getListLast here returns the VerandaBreak entry added above, so the rotation applies
            // to the stain, and the copy is written back.
            S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj12);
            MySystem.MyClass.setLocalRotate(ref S_MODT.goObj, new Vector3(0f, 180f, 0f));
            gcGameMng.listObj12[gcGameMng.listObj12.Count - 1] = S_MODT;
            iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "VerandaBreak");
            // ベランダの割れ目の処理を自作
            gcGameMng.listObj12.Add(new MyObjDataType());
            S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj12);
            S_MODT.strObjName = "VBreak";
            S_MODT.goObj = gcGameMng.listObj12[iElementNum].goObj.transform.FindChild("Break").gameObject;
            // The "Break" child also gets its own local 180° rotation and is switched on.
            MySystem.MyClass.setLocalRotate(ref S_MODT.goObj, new Vector3(0f, 180f, 0f));
            S_MODT.goObj.SetActive(true);
            gcGameMng.listObj12[gcGameMng.listObj12.Count - 1] = S_MODT;
	        MySystem.MyClass.addMODT(ref gcGameMng.listObj12, "VerandaMove", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6VerandaMove", false, false, false, false, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObj12, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, -50f, 0f));
        }

        // R3V1 給湯室
        else if(gcAppMng.iPPPlayingRoomNum == 3 && gcAppMng.iPPPlayingViewNum == 1) {
            // 少女と話していない場合
            if(!bTalkGal && iTalkState < 2) {
                // The standing character is placed at x = -212 only until the girl has talked
                // (setStandFlg with 1) and while iTalkState is still below 2.
                ctrlStandChara(4, 1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(-212f, 0f, 0f));
            }
        }
        
        // R6V1 死体のある部屋
        else if(gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1) {
            // Reached through the third stair door tap. When iTalkState is 1, talk "9" runs once
            // and moves the state to 2, which makes the body behind the dust chute door appear.
            if(iTalkState == 1) {
                ctrlCharaTalkStart(new string[] { "9" });
                gcView.setNonActiveFooterBtn();
                iTalkState = 2;
            }
            else if(iTalkState == 3) {
	            // State 3 is set by ctrlDeadCutInEnd after the girl's cut-in. Dead2 is shown on
	            // every visit, but the dog's cut-in runs only the first time.
	            MySystem.MyClass.addMODT(ref gcGameMng.listObj13, "Dead2", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6Dead2", false, true, true, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj13, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));

                // 犬が死体を見ていない場合は
                if(!bDeadLookDog) {
                    // The flag is set before the cut-in starts, so ctrlDeadCutInEnd sees both
                    // flags true and takes its dog branch.
                    bDeadLookDog = true;
                    gcView.setNonActiveFooterBtn();
	                setDeadCutIn(gcGameMng.strPrefabPathCommon + "Stg6/Stg6DeadCutIn2");
                }
            }
        }
    }

    /// <summary>
    /// 鉢植え
    /// </summary>
    public void ctrlFlowerpot() {
        // Runs once; repeated taps are ignored. It plays the sound and enables the pot entry's
        // twpObj component. bFlowerPot also makes the next R1V2 build place the pot at x = -60.
        if(!bFlowerPot) {
            GameSE.instance.PlaySE("Hati");
            iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj2, "FlowerPot");
            bFlowerPot = true;
            gcGameMng.listObj2[iElementNum].twpObj.enabled = true;
        }
    }

    /// <summary>
    /// ベランダ移動ボタン
    /// </summary>
    public void ctrlVerandaMove() {
        // The reload stays on room 5 view 4, whose list setDestroyWaste keeps, so the old wall is freed here.
        gcView.execListObjDestroy(ref gcGameMng.listObj12);
        // Toggles the passage between 2 and 3 and reloads room 5 view 4. Example: from 2 it sets
        // 3, and the rebuild takes the right-hand branch. Any other value only clears the list
        // above.
        if(gcGameMng.iPassageViewNum == 2) {
            gcGameMng.iPassageViewNum = 3;
            ctrlChgView(new string[] { "5", "4"} );
        }
        else if(gcGameMng.iPassageViewNum == 3) {
            gcGameMng.iPassageViewNum = 2;
            ctrlChgView(new string[] { "5", "4"} );
        }
    }
    /// <summary>
    /// Needs the axe selected and the stain unbroken. goAllNone is switched on until the coroutine
    /// resumes. StartCoroutine is given the name as a string, so renaming scVerandaBreak breaks
    /// this call.
    /// </summary>
    public void ctrlVerandaBreak() {
        // 完全に未割れ + 斧で切った場合
        if(!bVerandaBreak && gcItem.chkTargetItemChoice("Ax")) {
            bVerandaBreak = true;
            GameSE.instance.PlaySE("Veranda");
            gcGameMng.goAllNone.SetActive(true);
            StartCoroutine("scVerandaBreak");
        }
    }

    /// <summary>
    /// ベランダ染み割れる処理
    /// </summary>
    /// <returns>The verandabreak.</returns>
    IEnumerator scVerandaBreak() {
        // After 0.5 s the live view is changed in place rather than rebuilt. The stain's button is
        // redirected by editing strFuncName, the stored VBreak child is switched on, and a
        // VerandaMove prop is added at (-20, -50).
        yield return new WaitForSeconds(0.5f);
        gcGameMng.goAllNone.SetActive(false);
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "VerandaBreak");
        gcGameMng.listObj12[iElementNum].bmObj.strFuncName = "ctrlVerandaMove";
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "VBreak");
        gcGameMng.listObj12[iElementNum].goObj.SetActive(true);
	    MySystem.MyClass.addMODT(ref gcGameMng.listObj12, "VerandaMove", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6VerandaMove", false, true, true, false, false);
        MySystem.MyClass.setParrent(ref gcGameMng.listObj12, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(-20f, -50f, 0f));
    }

    /// <summary>
    /// ctrlRoomDorrのStg拡張処理
    /// </summary>
    public override void ctrlRoomDoor() {
        // Passages 1 and 3 open without conditions, and any other value does nothing.
        switch(gcGameMng.iPassageViewNum) {
	        case 1:
		        setRoomDoorOpen();
		        break;
	        case 2:
                // 部屋の鍵を使わねばならないが一回も使ってない状態+部屋の鍵を選択していない場合は
                if(!bUseRoomKey && !gcItem.chkTargetItemChoice("RoomKey")) {
                    // Trace: with bUseRoomKey false and the key not selected, the door stays shut.
                    // With the key selected, it is consumed once by setItemCost and the flag is
                    // set. From then on the else path opens the door with nothing selected.
                    setRoomDoorClose();
                }
                // 部屋の鍵を使わねばならないが一回も使ってない状態+部屋の鍵を選択した場合は
                else {
                    if(!bUseRoomKey && gcItem.chkTargetItemChoice("RoomKey")) {
                        bUseRoomKey = true;
                        gcItem.setItemCost("RoomKey");
                    }
                    setRoomDoorOpen();
                }
		        break;
	        case 3:
		        setRoomDoorOpen();
		        break;
        }
    }
    /// <summary>
    /// ctrlCupboardのStg拡張処理
    /// </summary>
    public override void ctrlCupboard(string[] strArrArg) {
        // strArrArg[0] must be an integer string. 1 opens the cupboard, 2 shakes it, and any other
        // value closes it.
        int iCupboardNextAct = int.Parse(strArrArg[0]);
        switch(iCupboardNextAct) {
        case 1:
            setCupboardOpen();
            // ギャラリーが初取得(inGame)
            if((gcAppMng.iPPNormalEnd == 1) && (gcGameMng.iPassageViewNum == 3) && (gcAppMng.strArrGalleryState[4] == "0")) {
	            MySystem.MyClass.addMODT(ref gcGameMng.listObj10, "MemoryCard", gcGameMng.strPrefabPathCommon + "Stg6/View/Stg6MemoryCard", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj10, "getMemoryCard", EnBtnTarget.MainPanel, new string[] { "5" }, false);
            }
            break;
        case 2:
            setCupboardShake();
            break;
        default:
            setCupboardClose();

            // ギャラリーが初取得(inGame)
            if((gcAppMng.iPPNormalEnd == 1) && (gcGameMng.iPassageViewNum == 3)) {

                // Closing removes the card if it is still listed. The removal is skipped when the
                // lookup returns 9999, as it does after getMemoryCardExtends has already taken the
                // card.
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "MemoryCard");
                if(iElementNum != 9999) {
                    Destroy(gcGameMng.listObj10[iElementNum].goObj);
                    gcGameMng.listObj10.RemoveAt(iElementNum);
                }


            }
            break;
        }
    }

    /// <summary>
    /// ギャラリーを拾う際の拡張処理
    /// </summary>
    public override void getMemoryCardExtends() {
        // Assumes the "MemoryCard" entry is present in listObj10.
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "MemoryCard");
        Destroy(gcGameMng.listObj10[iElementNum].goObj);
        gcGameMng.listObj10.RemoveAt(iElementNum);
    }

    /// <summary>
    /// ctrlZmInGrooveの拡張処理
    /// </summary>
	public override void ctrlZmInGroove() {
	    // The groove zoom is built on goPanel2. In R1V2 a coin is added until it is held, and
	    // picking it up removes "ZmCoin" in getItemExtends.
	    MySystem.MyClass.addMODT(ref gcGameMng.listObjZm, "ZmGroove", gcGameMng.strPrefabPathCommon + "Common/Zm/ZmGroove", false, false, false, false, false);
        MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));

        // R1V2 集積所
        if((gcAppMng.iPPPlayingRoomNum == 1) && (gcAppMng.iPPPlayingViewNum == 2)) {
            // コインを所持していない場合は処理を入れる
            if(!gcItem.chkTargetItemGet("Coin")) {
	            MySystem.MyClass.addMODT(ref gcGameMng.listObjZm, "ZmCoin", gcGameMng.strPrefabPathCommon + "Stg6/Zm/ZmCoin", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[] { "Coin" }, false);
            }
        }
    }

		/// <summary>
		/// extend ctrlDustChuteDoorOpen
		/// </summary>
		public override void setDustChuteDoorOpen() {

        // The door entry is destroyed and removed from the zoom list before anything is added, so
        // later lookups by name do not hit it.
        int iRow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmDustChuteDoor");
        GameSE.instance.PlaySE("DustChute");
        Destroy(gcGameMng.listObjZm[iRow].goObj);
        gcGameMng.listObjZm.RemoveAt(iRow);

       // 少女が話し終わった後
        if(2 <= iTalkState) {
	        // The body appears only once iTalkState has reached 2, and a tap on it goes to
	        // ctrlDeadTap1. The girl's cut-in plays on the first opening only.
	        MySystem.MyClass.addMODT(ref gcGameMng.listObjZm, "Dead1", gcGameMng.strPrefabPathCommon + "Stg6/Zm/Stg6ZmDead1", false, false, true, true, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
            MySystem.MyClass.setBm(ref gcGameMng.listObjZm, "ctrlDeadTap1", EnBtnTarget.MainPanel, null, false);

            if(!bDeadLookGal) {
                bDeadLookGal = true;
	            setDeadCutIn(gcGameMng.strPrefabPathCommon + "Stg6/Stg6DeadCutIn1");
            }
        }
    }


    public void ctrlDeadTap1() {
        // Each tap on the body starts the player's own talk "32".
        ctrlMyTalkStart(new string[] { "32" });
    }


    /// <summary>
    /// The branch uses the two look flags. When only the girl has seen the body, talk "14" runs and
    /// iTalkState becomes 3, so the next R6V1 build shows Dead2. Otherwise goAllNone is turned back
    /// on and scDogDead runs.
    /// </summary>
    public void ctrlDeadCutInEnd() {
        gcGameMng.goAllNone.SetActive(false);
        // 少女のみ死体を見た場合
        if(bDeadLookGal && !bDeadLookDog) {
            ctrlCharaTalkStart(new string[] { "14" });
            gcView.setNonActiveFooterBtn();
            iTalkState = 3;
        }
        // 犬も死体を見た場合
        else {
            gcGameMng.goAllNone.SetActive(true);
            StartCoroutine("scDogDead");
        }
    }

    /// <summary>
    ///犬が死体を見た後の会話処理
    /// </summary>
    /// <returns>The dead.</returns>
    IEnumerator scDogDead() {
        // After a 0.5 s pause with goAllNone on, it turns goAllNone off, disables the footer and
        // starts talk "16".
        yield return new WaitForSeconds(0.5f);
        gcGameMng.goAllNone.SetActive(false);
        gcView.setNonActiveFooterBtn();
        ctrlCharaTalkStart(new string[] { "16" });
    }


    /// <summary>
    /// StairDoor
    /// </summary>
    public override void setCommonObjExtendStairDoor() {
        // 階段の扉の処理
	    MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "StairDoorLock", gcGameMng.strPrefabPathCommon + "Common/View/StairDoorLock", false, false, true, true, false);
        // The door is rebuilt from the flags on every view build, and a tap on it goes to
        // ctrlStairDoor.
        MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
        MySystem.MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel, null, false);
        // The "KeyLock" child is registered as its own entry, so ctrlStairDoorKeyLock can destroy
        // it by name.
        int iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
        gcGameMng.listObj3.Add(new MyObjDataType());
        S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "KeyLock";
        S_MODT.goObj = gcGameMng.listObj3[iARow].goObj.transform.FindChild("KeyLock").gameObject;
        gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

        // 鍵や南京錠がはずされている場合は？
        if(bStairDoorOpen) {
            // 鍵を外す
            iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
            // Once the padlock is off, the freshly registered KeyLock child is destroyed again so
            // the rebuilt door matches.
            Destroy(gcGameMng.listObj3[iARow].goObj);
            gcGameMng.listObj3.RemoveAt(iARow);
        }

        // 階段の扉 取っ手加工
        gcGameMng.listObj3.Add(new MyObjDataType());
        // The empty entry is appended before this lookup. That is harmless because it has no name
        // yet, so the lookup still finds the door.
        iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
        S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "BarLock";
        S_MODT.goObj = gcGameMng.listObj3[iARow].goObj.transform.FindChild("BarLock").gameObject;
        // The BarLock sprite is cached in uisObj so its spriteName can be swapped when the door is
        // rebuilt and when it is tapped.
        S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite>();
        gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

        // Restores the visuals reached in ctrlStairDoor. State 1 shows lock2 and door2. State 2
        // shows door3 and adds R1V3StairMove. State 0 keeps the prefab's sprites.
        if(bStairDoorOpen) {
            switch(iStairDoorState) {

	            // 南京錠を外した
	            case 1:
		            iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                    gcGameMng.listObj3[iARow].uisObj.spriteName = "stg00_bg3_1_lock2";
		            iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iARow].uisObj.spriteName = "stg00_bg3_1_door2";
		        break;

	            // 扉が開いた状態
	            case 2:
		            iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                    gcGameMng.listObj3[iARow].uisObj.spriteName = "stg00_bg3_1_lock2";
		            iARow = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iARow].uisObj.spriteName = "stg00_bg3_1_door3";
	                MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove", false, false, false, false, false);
                    MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
		        break;
            }
        }
    }

    /// <summary>
    /// StairDoorの南京錠ボタン 
    /// </summary>
    public override void ctrlStairDoorKeyLock() {
        // 斧を使っていればふっとぶ
        if(gcItem.chkTargetItemChoice("Ax")) {
            // With the axe selected, the padlock child is destroyed and bStairDoorOpen is set. The
            // axe is not consumed here. Without the axe, the closed response and talk "1" run.
            GameSE.instance.PlaySE("Veranda");
            bStairDoorOpen = true;
            iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
            Destroy(gcGameMng.listObj3[iElementNum].goObj);
	        gcGameMng.listObj3.RemoveAt(iElementNum);
        }
        // 開かなかった時
        else {
            setStairDoorClose();
            ctrlMyTalkStart(new string[] { "1" });
            gcView.setNonActiveFooterBtn();
        }
    }

    /// <summary>
    ///StairDoor 
    /// </summary>
    public override void ctrlStairDoor() {
        // 開けることができる状態
        if(bStairDoorOpen) {
            // Three taps after the padlock is gone. Example: a tap at state 0 gives 1 (unlock
            // sound, lock2 and door2). The next gives 2 (open sound, door3, R1V3StairMove). Any
            // later tap moves to room 6 view 1.
            switch(iStairDoorState) {
                // 一回目の接触
                case 0:
                    iStairDoorState++;
                    GameSE.instance.PlaySE("SDUnlock2");
                    iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_lock2";
                    iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door2";
                break;

                // 二回目の接触
                case 1:
                    GameSE.instance.PlaySE("SDOpen");
                    iStairDoorState++;
                    iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_1_door3";
                    MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "R1V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove", false, false, false, false, false);
                    MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0f, 0f, 0f));
                break;

                // 三回目の接触
                default:
	                // Changing to room 6 view 1 runs the R6V1 branch of ctrlChgViewExtend.
	                ctrlChgView(new string[] { "6", "1" });
                break;
            }
        }

        // まだ開けないとき
        else {
            setStairDoorClose();
            ctrlMyTalkStart(new string[] { "1" });
            gcView.setNonActiveFooterBtn();
        }
    }

    /// <summary>
    ///フッターボタンセット
    /// </summary>
    public void Stg6SetFooterBtn() {
        // Changes nothing while zoomed. Otherwise all three footer buttons call ctrlChgView, and
        // their arguments are the target room and view, in that order.
        if(!gcGameMng.bZm && !gcGameMng.bZmItem) {
            gcGameMng.bmFCenter.BtnTarget = EnBtnTarget.MainPanel;
            gcGameMng.bmFLeft.BtnTarget = EnBtnTarget.MainPanel;
            gcGameMng.bmFRight.BtnTarget = EnBtnTarget.MainPanel;
            gcGameMng.bmFCenter.strFuncName = "ctrlChgView";
            gcGameMng.bmFLeft.strFuncName = "ctrlChgView";
            gcGameMng.bmFRight.strFuncName = "ctrlChgView";

            switch(gcAppMng.iPPPlayingRoomNum) {
            case 1:
                if(gcAppMng.iPPPlayingViewNum == 2) {
                    // From R1V2, right goes to room 3 view 1 and left goes to room 1 view 1. Only
                    // room 1 copies the playing room and view into the passage numbers.
                    gcGameMng.bmFRight.strArrArg = new string[] { "3", "1" };
                    gcGameMng.bmFLeft.strArrArg = new string[] { "1", "1" };
                    gcGameMng.goFLeft.SetActive(true);
                    gcGameMng.goFRight.SetActive(true);
                }
                else if(gcAppMng.iPPPlayingViewNum == 3) {
                    gcView.setNonActiveFooterBtn();
                }
                gcGameMng.iPassageRoomNum = gcAppMng.iPPPlayingRoomNum;
                gcGameMng.iPassageViewNum = gcAppMng.iPPPlayingViewNum;
            break;
            case 3:
                if(gcAppMng.iPPPlayingViewNum == 1) {
                    // From R3V1, right goes to room 1 view 1 and left goes to room 1 view 2. In
                    // other rooms only the target and function name are set.
                    gcGameMng.bmFRight.strArrArg = new string[] { "1", "1" };
                    gcGameMng.bmFLeft.strArrArg = new string[] { "1", "2" };
                }
                gcGameMng.goFLeft.SetActive(true);
                gcGameMng.goFRight.SetActive(true);
            break;
            }
        }
    }

    /// <summary>
    /// StageのitemのgetItemDataInIGの拡張処理
    /// </summary>
    public override void getItemExtends(int iItemNo, string[] strArrArg) {
        // For a known item, slot iItemNo gets the name, an icon on goPanel6 at the slot position
        // bound to ctrlIIChoice, and a zoom view on goPanel3. A talk then runs with the callback
        // ctrlMyTalkEndZmItem, and the scene prop is removed. Unknown names do nothing.
        switch(strArrArg[0]) {
            case "RoomKey":
                gcItem.SArr_IIDataType[iItemNo].strItemName  = "RoomKey";
                gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIRoomKey");
                MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1.0f, 1.0f, 1.0f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() }, false);

                // goTmp is shared temporary storage and is set back to null right after parenting.
                gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");
                MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;

                // ズ−ムアイテムへのメッセージ
                ctrlMyTalkStart(new string[] { "3", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                // 過去の登録を削除
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj2, "RoomKey");
                // The prop must still be in listObj2. That holds because the "getItem" button for
                // "RoomKey" is bound only on that prop.
                Destroy(gcGameMng.listObj2[iElementNum].goObj);
                gcGameMng.listObj2.RemoveAt(iElementNum);
            break;
            // The axe and the driver come from listObj9, where the R5V1 branch adds them.
            case "Ax":
                gcItem.SArr_IIDataType[iItemNo].strItemName  = "Ax";
                gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIAx");
                MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1.0f, 1.0f, 1.0f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() }, false);

                gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemAx");
                MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;

                // ズ−ムアイテムへのメッセージ
                ctrlMyTalkStart(new string[] { "33", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                // 過去の登録を削除
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj9, "Ax");
                Destroy(gcGameMng.listObj9[iElementNum].goObj);
                gcGameMng.listObj9.RemoveAt(iElementNum);
            break;
            case "Driver":
                gcItem.SArr_IIDataType[iItemNo].strItemName  = "Driver";
                gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIDriver");
                MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1.0f, 1.0f, 1.0f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() }, false);

                gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemDriver");
                MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;

                // ズ−ムアイテムへのメッセージ
                ctrlMyTalkStart(new string[] { "35", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                // 過去の登録を削除
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj9, "Driver");
                Destroy(gcGameMng.listObj9[iElementNum].goObj);
                gcGameMng.listObj9.RemoveAt(iElementNum);
            break;
            // The coin is removed from the zoom list under the name "ZmCoin", as added in
            // ctrlZmInGroove.
            case "Coin":
                gcItem.SArr_IIDataType[iItemNo].strItemName  = "Coin";
                gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IICoin");
                MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1.0f, 1.0f, 1.0f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() }, false);

                gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemCoin");
                MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;

                // ズ−ムアイテムへのメッセージ
                ctrlMyTalkStart(new string[] { "34", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                // 過去の登録を削除
                iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmCoin");
                Destroy(gcGameMng.listObjZm[iElementNum].goObj);
                gcGameMng.listObjZm.RemoveAt(iElementNum);
            break;
        }
    }

    /// <summary>
    /// アイテムズーム時のアイテムアクト
    /// </summary>
    public override void setItemChoiceZm(string[] strArrArg) {
        // strArrArg[0] is an inventory slot index, and the slot's item name selects the talk and
        // the zoom prefab. Unlike pickup, the talk gets no slot argument.
        int iItemZmAct = int.Parse(strArrArg[0]);

        switch(gcItem.SArr_IIDataType[iItemZmAct].strItemName) {
        case "RoomKey":
            ctrlMyTalkStart(new string[] { "3", "ctrlMyTalkEndZmItem" });
            gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");
        break;
        case "Ax":
            ctrlMyTalkStart(new string[] { "33", "ctrlMyTalkEndZmItem" });
            gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemAx");
        break;
        case "Driver":
            ctrlMyTalkStart(new string[] { "35", "ctrlMyTalkEndZmItem" });
            gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemDriver");
        break;
        case "Coin":
            ctrlMyTalkStart(new string[] { "34", "ctrlMyTalkEndZmItem" });
            gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg6/ZmItem/ZmItemCoin");
        break;
        }

        // Parents the chosen zoom view under goPanel3, then clears the shared goTmp.
        MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0));
        gcAppMng.goTmp = null;
    }

    /// <summary>
    /// Mem release
    /// </summary>
    public void memRelease() {
        // Only passes the release on to the base stage.
        memReleaseStgBase();
    }
}
