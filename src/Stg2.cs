/// <summary>
/// Stg2 ステージ固有クラス
/// </summary>

#region "using"
using UnityEngine;
using MySystem;
#endregion

/// <summary>
/// Stg2ステージ固有クラス 
/// </summary>
public class Stg2 : StgBase
{

    public Stg2()
    {
    }

    #region "Member"
    /// <summary>
    /// Story step counter for this stage. It becomes 1 when the title ends, 2 on the first view
    /// change after that, and 3 on the first locked click of the stair door while at 2. Each step
    /// unlocks the next scripted talk.
    /// </summary>
    int iTalkNo;
    /// <summary>
    /// Stays false until setStandFlg receives talk number 21. While false and iTalkNo is 3,
    /// entering room 1 view 2 shows the standing picture again.
    /// </summary>
    bool bTalkAyana;

    /// <summary>
    /// Becomes true the first time the room key is spent on the door in ctrlRoomDoor. From then on
    /// that door opens without choosing the key, and the key pick-up is no longer spawned.
    /// </summary>
    bool bUseRoomKey;

    /// <summary>
    /// Counts shakes of the cupboard door on the second floor. It is reset to 0 on every view
    /// change, so both taps must happen during one visit.
    /// </summary>
    int iCupboardTap;
    /// <summary>
    /// Set once the shaking cupboard finally opens. After that, setCommonObjExtendCupboardDoor
    /// gives the door the plain open argument instead of the shake argument.
    /// </summary>
    bool bCupboardOpen;

    /// <summary>
    /// Set when the stick is spent on the stair door. Both the door rebuild and the door click
    /// check it to show the stick-inserted door and the stair move object.
    /// </summary>
    bool bUseStick;

    /// <summary>
    /// Member無しでAsArray用の一時データクラス
    /// </summary>
    MyObjDataType S_MODT;
    #endregion

    #region "Method"

    /// <summary>
    /// ステージ固有メンバー解放
    /// </summary>
    public void memRelease()
    {
        // Only the talk step and the standing picture flag are cleared here. The key, stick and
        // cupboard fields keep their values.
        iTalkNo = 0;
        bTalkAyana = false;
        memReleaseStgBase();
    }

    /// <summary>
    /// タイトル改ページ終了処理後の指定
    /// </summary>
    public override void setTitleEndNext()
    {
        // Sets iTalkNo to 1 so that the next view change plays talk 9. Footer buttons are disabled
        // while the talk runs.
        ctrlCharaTalkStart(new string[] { "1" });   //イキナリステーキ
        iTalkNo = 1;
        gcView.setNonActiveFooterBtn();
    }


    /// <summary>
    /// チェンジビューを押した時の特別処理
    /// </summary>
    public override void ctrlChgViewExtend()
    {
        // Runs before any branch, so leaving a view always discards taps counted toward opening
        // the cupboard.
        iCupboardTap = 0;
        // The first view change after the title moves the story from step 1 to step 2, which the
        // stair door click in ctrlStairDoor then waits for.
        if (this.iTalkNo == 1)
        {
            this.iTalkNo = 2;
            GameSE.instance.PlaySE("SDClose");
            ctrlCharaTalkStart(new string[] { "9" });   //……どこだろ？
            gcView.setNonActiveFooterBtn();
        }
        else if (this.bTalkAyana == false &&
            this.iTalkNo == 3 &&
            gcAppMng.iPPPlayingRoomNum == 1 &&
            gcAppMng.iPPPlayingViewNum == 2)
        {
            // Shows the standing picture with talk number 21. If setStandFlg later receives 21,
            // bTalkAyana turns true and this branch stops firing.
            ctrlStandChara(4, 21, new Vector3(1f, 1f, 1f), new Vector3(-212, 0, 0));  //ここその２----「ここでこの色見ると下に行くよ」
        }
        else if (gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1)
        {
            // Has no flag of its own, so talk 27 plays on every view change that lands on room 6
            // view 1.
            ctrlCharaTalkStart(new string[] { "27" }); //またここで会って驚く
            gcView.setNonActiveFooterBtn();
        }

        // This chain is separate from the talk chain above, so a view change can both start a talk
        // and spawn a pick-up. Each pick-up appears only in its room, view and passage view, and
        // only while chkTargetItemGet reports the item as not yet obtained.
        if (bUseRoomKey == false &&
            gcAppMng.iPPPlayingRoomNum == 4 &&
            gcAppMng.iPPPlayingViewNum == 1 &&
            gcGameMng.iPassageRoomNum == 1 &&
            gcGameMng.iPassageViewNum == 3 &&
            gcItem.chkTargetItemGet("RoomKey") == false)
        {

            // The entry is added first, then parented to goPanel1, then given its getItem button,
            // all on the same list. The key is kept in listObj8, where ctrlNamepanel and
            // getItemExtends look it up by the name "RoomKey".
            MyClass.addMODT(ref gcGameMng.listObj8,
                    "RoomKey",
                    gcGameMng.strPrefabPathCommon + "Stg2/View/Stg2RoomKey",
                     true, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObj8, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
            // The argument "RoomKey" is the same name that getItemExtends switches on.
            // ctrlNamepanel enables the key's bcObj later, after the name plate is handled.
            MyClass.setBm(ref gcGameMng.listObj8, "getItem", EnBtnTarget.MainPanel, new string[] { "RoomKey" }, false);//押したらゲット
        }
        else if (gcAppMng.iPPPlayingRoomNum == 5 &&
            gcAppMng.iPPPlayingViewNum == 1 &&
            gcGameMng.iPassageRoomNum == 1 &&
            gcGameMng.iPassageViewNum == 2 &&
            gcItem.chkTargetItemGet("Camera") == false)
        {

            // Same room and view as the stick below, but it needs passage view 2 instead of 3. So
            // at most one of camera and stick is spawned per view change. Both live in listObj9.
            MyClass.addMODT(ref gcGameMng.listObj9,
                     "Camera",
                     gcGameMng.strPrefabPathCommon + "Stg2/View/Stg2Camera",
                      true, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
            MyClass.setBm(ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[] { "Camera" }, false);//押したらゲット
        }
        else if (gcAppMng.iPPPlayingRoomNum == 5 &&
            gcAppMng.iPPPlayingViewNum == 1 &&
            gcGameMng.iPassageRoomNum == 1 &&
            gcGameMng.iPassageViewNum == 3 &&
            gcItem.chkTargetItemGet("Stick") == false)
        {

            // The prefab is the bar, but the entry and item name are "Stick". Those names are what
            // getItemExtends and ctrlStairDoor look for.
            MyClass.addMODT(ref gcGameMng.listObj9,
                                 "Stick",
                                 gcGameMng.strPrefabPathCommon + "Stg2/View/Stg2Bar",
                                  true, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
            MyClass.setBm(ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[] { "Stick" }, false);//押したらゲット
        }
    }

    /// <summary>
    /// 固有の立ち絵フラグセット
    /// </summary>
    public override void setStandFlg(int iTalkNo)
    {
        // Any other talk number leaves the stage state unchanged.
        if (iTalkNo == 21)
        {
            this.bTalkAyana = true;
        }
    }

    /// <summary>
    /// 部屋固有処理
    /// </summary>
    public override void ctrlRoomDoor()
    {
        // Passage view 1 always closes the door and view 2 always opens it. View 3 depends on the
        // room key, and any other value does nothing.
        switch (gcGameMng.iPassageViewNum)
        {
            case 1:
                setRoomDoorClose();
                break;

            case 2:
                setRoomDoorOpen();
                break;

            case 3:
                // The door opens if the key was spent earlier or is the currently chosen item.
                if (this.bUseRoomKey == true ||
                    gcItem.chkTargetItemChoice("RoomKey") == true)
                {
                    // Spends the key only once. For example, on the first visit with the key
                    // chosen, setItemCost runs and bUseRoomKey turns true. Later visits take the
                    // outer branch without choosing or spending anything.
                    if (this.bUseRoomKey == false)
                    {
                        gcItem.setItemCost("RoomKey");
                        bUseRoomKey = true;
                    }
                    setRoomDoorOpen();
                }
                else
                {
                    setRoomDoorClose();
                }
                break;
        }
    }

    /// <summary>
    /// 固有の名前プレート処理
    /// </summary>
    public override void ctrlNamepanel()
    {
        // Looks up the name plate's index in listObj8 and enables its typewriter text. The plate
        // is expected to be in the list.
        int iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObj8, "Nameplate");
        GameSE.instance.PlaySE("HYOUSATSU");
        gcGameMng.listObj8[iNumR].twpObj.enabled = true;    //TypeWriter有効

        // getMODTTargetNum returns 9999 when no entry has the name. This check covers the case
        // where the key was never spawned or was already taken.
        iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObj8, "RoomKey");
        if (iNumR != 9999)
        {
            // Makes the key clickable only after the name plate has been read.
            gcGameMng.listObj8[iNumR].bcObj.enabled = true; //押した後のゲット有効
        }
    }

    /// <summary>
    /// 外へのドア固有処理
    /// </summary>
    public override void setCommonObjExtendStairDoor()
    {
        // The stair door is rebuilt each time this runs, with a button that calls ctrlStairDoor.
        MyClass.addMODT(ref gcGameMng.listObj3,
            "StairDoor", gcGameMng.strPrefabPathCommon + "Stg2/View/Stg2StairDoor",
            false, false, true, true, false);
        MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
        MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel, null, false);//押したら開ける

        // Restores the state set by ctrlStairDoor after a rebuild. It swaps in the same sprite and
        // adds the same stair move object.
        if (bUseStick == true)
        {
            // Takes the entry just added, which is the stair door, so its sprite can be replaced.
            S_MODT = MyClass.getListLast(ref gcGameMng.listObj3);
            S_MODT.uisObj.spriteName = "stg00_bg3_1_door3";   //棒が挿さったドアへ替える
            MyClass.addMODT(ref gcGameMng.listObj3,
            "R1V3StairMove",
            gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove",
            false, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
        }
    }

    /// <summary>
    /// 固有のアイテム取得処理
    /// </summary>
    public override void getItemExtends(int iItemNo, string[] strArrArg)
    {
        // The item name from the getItem button picks the case. A name not listed here does
        // nothing.
        switch (strArrArg[0])   //アイテムネームで分岐
        {
            case "RoomKey":
                // Records the name in inventory slot iItemNo. setItemChoiceZm later switches on
                // this stored name.
                gcItem.SArr_IIDataType[iItemNo].strItemName = "RoomKey"; //アイテム名保存
                // The icon is created on goPanel6 at the slot's stored position. Its click calls
                // ctrlIIChoice with the slot index as a string, which setItemChoiceZm parses back
                // with int.Parse.
                gcItem.SArr_IIDataType[iItemNo].goIIObj =
                       MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIRoomKey");//ゲットしたアイテムにusePrefabをセットしている
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                 ref gcGameMng.goPanel6,
                                 new Vector3(1f, 1f, 1f),
                                 gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                      "ctrlIIChoice",
                                       EnBtnTarget.MainPanel,
                                       new string[] { iItemNo.ToString() }, false); //アイテムちょいす
                // The zoomed item image is passed through goTmp into goPanel3, then goTmp is
                // cleared so the shared field holds no reference afterwards.
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");   //アイテム拡大
                MyClass.setParrent(ref gcAppMng.goTmp,
                                      ref gcGameMng.goPanel3,
                                      new Vector3(1f, 1f, 1f),
                                      new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;
                // The talk carries the end handler name and the slot index, so the handler knows
                // which item's zoom to close.
                ctrlMyTalkStart(new string[] { "3", "ctrlMyTalkEndZmItem", iItemNo.ToString() });
                // Destroys and removes the clicked pick-up from listObj8. Together with
                // chkTargetItemGet, this keeps it from appearing again.
                int iNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj8, "RoomKey");
                GameObject.Destroy(gcGameMng.listObj8[iNum].goObj);
                gcGameMng.listObj8.RemoveAt(iNum);
                break;
            // Same steps as the key, with the camera pick-up taken out of listObj9.
            case "Camera":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Camera"; //アイテム名保存
                gcItem.SArr_IIDataType[iItemNo].goIIObj =
                       MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IICamera");//ゲットしたアイテムにusePrefabをセットしている
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                 ref gcGameMng.goPanel6,
                                 new Vector3(1f, 1f, 1f),
                                 gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                      "ctrlIIChoice",
                                       EnBtnTarget.MainPanel,
                                       new string[] { iItemNo.ToString() }, false); //アイテムちょいす
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemCamera");   //アイテム拡大
                MyClass.setParrent(ref gcAppMng.goTmp,
                                      ref gcGameMng.goPanel3,
                                      new Vector3(1f, 1f, 1f),
                                      new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;
                ctrlMyTalkStart(new string[] { "8", "ctrlMyTalkEndZmItem", iItemNo.ToString() });   //カメラですか
                iNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj9, "Camera");
                GameObject.Destroy(gcGameMng.listObj9[iNum].goObj);
                gcGameMng.listObj9.RemoveAt(iNum);
                break;
            // Same steps, taking the stick pick-up out of listObj9 under its entry name "Stick".
            case "Stick":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Stick"; //アイテム名保存
                gcItem.SArr_IIDataType[iItemNo].goIIObj =
                       MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIStick");//ゲットしたアイテムにusePrefabをセットしている
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                 ref gcGameMng.goPanel6,
                                 new Vector3(1f, 1f, 1f),
                                 gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                      "ctrlIIChoice",
                                       EnBtnTarget.MainPanel,
                                       new string[] { iItemNo.ToString() }, false); //アイテムちょいす
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemBar");   //アイテム拡大
                MyClass.setParrent(ref gcAppMng.goTmp,
                                      ref gcGameMng.goPanel3,
                                      new Vector3(1f, 1f, 1f),
                                      new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;
                ctrlMyTalkStart(new string[] { "7", "ctrlMyTalkEndZmItem", iItemNo.ToString() });   //棒ですか
                iNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj9, "Stick");
                GameObject.Destroy(gcGameMng.listObj9[iNum].goObj);
                gcGameMng.listObj9.RemoveAt(iNum);
                break;
            // The ball is spawned inside the meter zoom, so it is removed from listObjZm under the
            // name "ZmBall" rather than from a view list.
            case "Ball":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Ball"; //アイテム名保存
                gcItem.SArr_IIDataType[iItemNo].goIIObj =
                       MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIBall");//ゲットしたアイテムにusePrefabをセットしている
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                 ref gcGameMng.goPanel6,
                                 new Vector3(1f, 1f, 1f),
                                 gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                      "ctrlIIChoice",
                                       EnBtnTarget.MainPanel,
                                       new string[] { iItemNo.ToString() }, false); //アイテムちょいす
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemBall");   //アイテム拡大
                MyClass.setParrent(ref gcAppMng.goTmp,
                                      ref gcGameMng.goPanel3,
                                      new Vector3(1f, 1f, 1f),
                                      new Vector3(0, 0, 0));
                gcAppMng.goTmp = null;
                ctrlMyTalkStart(new string[] { "9", "ctrlMyTalkEndZmItem", iItemNo.ToString() });   //う、腐ったみかん……
                iNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmBall");
                GameObject.Destroy(gcGameMng.listObjZm[iNum].goObj);
                gcGameMng.listObjZm.RemoveAt(iNum);
                break;
        }
    }

    /// <summary>
    /// 特別処理
    /// </summary>
    public override void setItemChoiceZm(string[] strArrArg)
    {
        // The argument is the slot index string set on the icon's button in getItemExtends. For
        // example, "2" selects SArr_IIDataType[2].
        int iNum = int.Parse(strArrArg[0]);
        switch (gcItem.SArr_IIDataType[iNum].strItemName)
        {
            case "RoomKey":
                // Unlike getItemExtends, no slot index is passed to the talk here.
                ctrlMyTalkStart(new string[] { "3", "ctrlMyTalkEndZmItem" });   //入口の部屋……
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemRoomKey");
                break;
            case "Camera":
                ctrlMyTalkStart(new string[] { "8", "ctrlMyTalkEndZmItem" });   //絶対これってカメラですよね 
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemCamera");
                break;
            case "Stick":
                ctrlMyTalkStart(new string[] { "7", "ctrlMyTalkEndZmItem" });   //これ、棒ですか？
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemBar");
                break;
            case "Ball":
                ctrlMyTalkStart(new string[] { "9", "ctrlMyTalkEndZmItem" });   //腐ったみかん……
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg2/ZmItem/ZmItemBall");
                break;
        }
        // One shared parenting step for every case. Each case only chooses the talk and the zoom
        // prefab stored in goTmp.
        MyClass.setParrent(ref gcAppMng.goTmp,
                              ref gcGameMng.goPanel3,
                              new Vector3(1f, 1f, 1f),
                              new Vector3(0, 0, 0));
        gcAppMng.goTmp = null;
    }

    /// <summary>
    /// 固有ズームイン処理
    /// </summary>
    public override void ctrlZmInMeter()
    {
        // The meter zoom is always added to listObjZm on goPanel2 before the optional ball.
        MyClass.addMODT(ref gcGameMng.listObjZm,
                  "ZmMeter",
                  gcGameMng.strPrefabPathCommon + "Common/Zm/R4V1ZmMeter",
                  false, false, false, false, false);
        MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));

        // The ball is only available in room 4 view 1 with passage view 3, until chkTargetItemGet
        // reports it obtained.
        if (gcAppMng.iPPPlayingRoomNum == 4 &&
            gcAppMng.iPPPlayingViewNum == 1 &&
            gcGameMng.iPassageRoomNum == 1 &&
            gcGameMng.iPassageViewNum == 3 &&
            gcItem.chkTargetItemGet("Ball") == false)
        {
            MyClass.addMODT(ref gcGameMng.listObjZm,
                   "ZmBall",
                   gcGameMng.strPrefabPathCommon + "Stg2/Zm/Stg2ZmMterBall",
                   false, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
            MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel, new string[] { "Ball" }, false);//押したらゲット
        }
    }

    /// <summary>
    /// 扉固有処理
    /// </summary>
    public override void setCommonObjExtendCupboardDoor()
    {
        // The cupboard door is rebuilt each time, and its button argument is then chosen by floor
        // and bCupboardOpen.
        MyClass.addMODT(ref gcGameMng.listObj10,
                 "R5V2CupboardDoor",
                 gcGameMng.strPrefabPathCommon + "Common/View/R5V2CupboardDoor",
                 true, true, true, true, false);
        MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));

        // On passage view 2, the first visits use argument "2", which shakes in ctrlCupboard. Once
        // bCupboardOpen is set, the door opens normally with "1". Other passage views always use
        // "1".
        if (gcGameMng.iPassageViewNum == 2)
        {
            if (this.bCupboardOpen == false)    //一度目の二階なら
            {
                MyClass.setBm(ref gcGameMng.listObj10, "ctrlCupboard", EnBtnTarget.MainPanel, new string[] { "2" }, false); //ガタ
            }
            else
            {
                MyClass.setBm(ref gcGameMng.listObj10, "ctrlCupboard", EnBtnTarget.MainPanel, new string[] { "1" }, false); //２回目以降は普通に開く二階なら
            }
        }
        else
        {
            MyClass.setBm(ref gcGameMng.listObj10, "ctrlCupboard", EnBtnTarget.MainPanel, new string[] { "1" }, false);
        }
    }

    /// <summary>
    /// 扉固有処理
    /// </summary>
    public override void ctrlCupboard(string[] strArrArg)
    {
        int iNumR;
        // Argument 1 opens and 2 shakes. Every other value, such as the "0" set by
        // setCupboardOpenStg2, closes the door.
        switch (int.Parse(strArrArg[0]))    //CupboardDoorからの指示
        {
            case 1:  //開く
                setCupboardOpen();
                break;

            case 2:  //ガタ
                // The count rises on every tap, even when the typewriter text is already running.
                this.iCupboardTap++;
                iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "R5V2CupboardDoor");
                // Taps only act while the door's typewriter is still disabled.
                if (gcGameMng.listObj10[iNumR].twpObj.enabled == false) //二階で足元の文字ゴロゴロ前
                {
                    // Worked example: the first tap makes the count 1, which is below 2, so the
                    // door shakes. The second tap in the same view makes it 2, so the door opens
                    // and bCupboardOpen becomes true.
                    if (this.iCupboardTap < 2)
                    {
                        setCupboardShake(); //ガタ
                    }
                    else
                    {
                        this.bCupboardOpen = true;   //２回目以降は普通に開く
                        setCupboardOpenStg2();
                    }
                }
                break;
            default:  //閉める
                setCupboardClose();
                break;
        }
    }

    /// <summary>
    /// 二階この部屋の扉：開けると猫が出る
    /// </summary>
    public void setCupboardOpenStg2()
    {
        // Opens the door by hand. It swaps the sprite, points the button at ctrlCupboard with "0"
        // so the next tap closes it, and moves the collider center to (80, 20, 0).
        int iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "R5V2CupboardDoor");
        GameSE.instance.PlaySE("CHEST");
        gcGameMng.listObj10[iNumR].uisObj.spriteName = "stg00_bg7_door2";	//開いた
        gcGameMng.listObj10[iNumR].bmObj.strFuncName = "ctrlCupboard";		//次に押したら閉める
        gcGameMng.listObj10[iNumR].bmObj.strArrArg = new string[] { "0" };
        gcGameMng.listObj10[iNumR].bcObj.center = new Vector3(80f, 20f, 0f);//当たり判定の位置変更

        GameSE.instance.PlaySE("Cat");
        // After the cat sound, the cat object is added to the same listObj10 and parented to
        // goPanel1.
        MyClass.addMODT(ref gcGameMng.listObj10,
               "Cat",
               gcGameMng.strPrefabPathCommon + "Stg2/View/Stg2Cat",
               false, false, false, false, false);
        MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
    }

    /// <summary>
    /// 固有ズームイン処理
    /// </summary>
    public override void ctrlZmInGroove()
    {
        MyClass.addMODT(ref gcGameMng.listObjZm,
                 "ZmGroove",
                 gcGameMng.strPrefabPathCommon + "Common/Zm/ZmGroove",
                 false, false, false, false, false);
        MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));

        // The memory card shows only when iPPNormalEnd is 1, the passage view is 2 and the first
        // gallery state is "0".
        if (gcAppMng.iPPNormalEnd == 1 && gcGameMng.iPassageViewNum == 2 && gcAppMng.strArrGalleryState[0] == "0")
        {
            MyClass.addMODT(ref gcGameMng.listObjZm,
                   "MemoryCard",
                   gcGameMng.strPrefabPathCommon + "Stg2/Zm/Stg2MemoryCard",
                   false, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
            // The card's button calls getMemoryCard with "1". getMemoryCardExtends then removes
            // the card from this zoom list.
            MyClass.setBm(ref gcGameMng.listObjZm, "getMemoryCard", EnBtnTarget.MainPanel, new string[] { "1" }, false);
        }
    }

    public override void getMemoryCardExtends()
    {
        // Finds the card by name in listObjZm, destroys its object and drops the entry.
        int iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "MemoryCard");
        GameObject.Destroy(gcGameMng.listObjZm[iNumR].goObj);
        gcGameMng.listObjZm.RemoveAt(iNumR);
    }

    /// <summary>
    /// 固有の外へのドアのクリック処理
    /// </summary>
    public override void ctrlStairDoor()
    {
        //外へのドア
        int iNumR = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoor");//objListを検索し切り替え行うオブジェクトを探す
        // Spending the stick takes priority over every other branch. It needs the stick chosen and
        // not yet used, and it happens only once.
        if (bUseStick == false && gcItem.chkTargetItemChoice("Stick") == true)
        {
            gcItem.setItemCost("Stick");
            bUseStick = true;
            gcGameMng.listObj3[iNumR].uisObj.spriteName = "stg00_bg3_1_door3";   //棒が挿さったドアへ替える
            GameSE.instance.PlaySE("SDOpen");

            // The same stair move object that setCommonObjExtendStairDoor adds when the door is
            // rebuilt with bUseStick true.
            MyClass.addMODT(ref gcGameMng.listObj3,
            "R1V3StairMove",
            gcGameMng.strPrefabPathCommon + "Common/View/R1V3StairMove",
            false, false, false, false, false);
            MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0, 0, 0));
        }
        else if (bUseStick == true)
        {
            // The pair "6", "1" matches the room and view that ctrlChgViewExtend checks for talk
            // 27.
            ctrlChgView(new string[] { "6", "1" });    //玄関
        }
        else if (this.iTalkNo == 2)
        {
            // Advances from step 2 to 3, which allows the standing picture branch in
            // ctrlChgViewExtend. This happens only on the first locked click after step 2.
            this.iTalkNo = 3;
            gcGameMng.listObj3[iNumR].twpObj.enabled = true;
            GameSE.instance.PlaySE("SDClose");
            ctrlCharaTalkStart(new string[] { "17" });  //開かない
            gcView.setNonActiveFooterBtn();
        }
        else
        {
            // Every later locked click enables the door's typewriter and plays a short talk of its
            // own instead of the story talk.
            gcGameMng.listObj3[iNumR].twpObj.enabled = true;
            GameSE.instance.PlaySE("SDClose");
            ctrlMyTalkStart(new string[] { "6" }); //開かない
            gcView.setNonActiveFooterBtn();
        }
    }
#endregion
}
