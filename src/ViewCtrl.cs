/*
 * Keeps the background, the interactive objects and the footer buttons in step with the current
 * room and view, as read from the app manager's room, view and stage numbers. Each room/view pair
 * maps to one background prefab and one object list in the game manager: room 1 views 1–3 use
 * lists 1–3, room 2 views 1–3 use lists 4–6, room 3 uses list 7, room 4 uses list 8, room 5 views
 * 1–4 use lists 9–12, and rooms 6 and 7 use lists 13 and 14. Other components call the public
 * methods to swap the background, clear the lists of views not on screen, build the current view's
 * objects, and set the footer buttons. Every switch relies on that same numbering, so changing it
 * in one place without the others leaves objects of the wrong view alive or builds them into the
 * wrong list. The passage room and view stored by the footer setup are read back later to build
 * room 5's passage object and the return buttons of rooms 4 and 6.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MySystem;

public class ViewCtrl : MonoBehaviour {
  /// <summary>
  /// Object found by the "Manager" tag; it carries the app, PP and ads manager components.
  /// </summary>
  private GameObject goMng;
  /// <summary>
  /// Holds iPPPlayingRoomNum, iPPPlayingViewNum and iPPPlayingStgNum, which drive every switch in
  /// this class.
  /// </summary>
  private AppMng gcAppMng;
  private PPMng gcPPMng;
  private AdsMng gcAdsMng;

  /// <summary>
  /// Shared scene state: the common prefab path, goPanel1, the fourteen object lists, the footer
  /// buttons and the zoom flags.
  /// </summary>
  private GameMng gcGameMng;
  private TalkCtrl gcTalk;
  private ItemCtrl gcItem;
  private ZmCtrl gcZm;

  /// <summary>
  /// The background instance created by chgBgObj; it stays null when no background matches the
  /// current room and view.
  /// </summary>
  public GameObject goBg;

  /// <summary>
  /// Fetches every manager reference by component name and casts it with "as", so a missing
  /// component leaves its field null and fails only when it is first used. The calls are in Awake
  /// so the references are ready before other scripts call in during their Start or later.
  /// </summary>
  private void Awake() {
    // FindGameObjectWithTag returns null when no active object has the tag, and the GetComponent
    // calls below would then throw.
    goMng = GameObject.FindGameObjectWithTag ("Manager");
    gcAppMng = goMng.GetComponent ("AppMng") as AppMng;
    gcPPMng = goMng.GetComponent ("PPMng") as PPMng;
    gcAdsMng = goMng.GetComponent ("AdsMng") as AdsMng;
    gcGameMng = this.GetComponent ("GameMng") as GameMng;
    gcTalk = this.GetComponent ("TalkCtrl") as TalkCtrl;
    gcItem = this.GetComponent ("ItemCtrl") as ItemCtrl;
    gcZm = this.GetComponent ("ZmCtrl") as ZmCtrl;
  }

  /// <summary>
  /// Replaces the background for the current room and view. Example: room 5 view 3 loads "Bg/Bg11"
  /// under the common prefab path. A pair with no case, such as room 3 view 2 or room 8, leaves
  /// goBg null, so only the old background is removed.
  /// </summary>
  public void chgBgObj() {
    // The old background is destroyed first so that only one background is ever held by goBg;
    // without this step, repeated calls would stack backgrounds on the panel.
    if (goBg != null) {
      Destroy(goBg);
      goBg = null;
    }

    // Background numbers run 1–14 in the same order as the object lists: 3 + 3 + 1 + 1 + 4 + 1 + 1
    // = 14.
    switch (gcAppMng.iPPPlayingRoomNum) {
      case(1):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg1");
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg2");
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg3");
        }
        break;
      case(2):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg4");
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg5");
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg6");
        }
        break;
      case(3):
        if ( gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg7");
        }
        break;
      case(4):
        if ( gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg8");
        }
        break;
      case(5):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg9");
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg10");
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg11");
        } else if (gcAppMng.iPPPlayingViewNum == 4) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg12");
        }
        break;
      case(6):
        if ( gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg13");
        }
        break;
      case(7):
        if ( gcAppMng.iPPPlayingViewNum == 1) {
          goBg = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Bg/Bg14");
        }
        break;
    }
    // Only a newly created background is parented under goPanel1, with unit scale and a zero
    // vector; this skips the call when no prefab matched.
    if (goBg != null) {
      MyClass.setParrent(ref goBg, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
    }
  }

  /// <summary>
  /// Clears the object lists of every view except the current one, so only the visible view keeps
  /// its instances. It starts from all 14 list numbers, removes the current view's number and
  /// destroys what is left. Example: room 2 view 3 removes 6, so lists 1–5 and 7–14 are destroyed
  /// and list 6 survives.
  /// </summary>
  public virtual void setDestroyWaste() {
    List<int> listAviArrange = new List<int> {1, 2, 3, 4, 5, 6, 7, 8,
                                              9, 10, 11, 12, 13, 14};

    // Rooms 3, 4, 6 and 7 remove their list number whatever the view is. Rooms 1, 2 and 5 remove a
    // number only for views they know, so an unknown view removes nothing and all 14 lists are
    // destroyed.
    switch (gcAppMng.iPPPlayingRoomNum) {
      case(1):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          listAviArrange.Remove(1);
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          listAviArrange.Remove(2);
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          listAviArrange.Remove(3);
        }
        break;
      case(2):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          listAviArrange.Remove(4);
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          listAviArrange.Remove(5);
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          listAviArrange.Remove(6);
        }
        break;
      case(3):
        listAviArrange.Remove(7);
        break;
      case(4):
        listAviArrange.Remove(8);
        break;
      case(5):
        if (gcAppMng.iPPPlayingViewNum == 1) {
          listAviArrange.Remove(9);
        } else if (gcAppMng.iPPPlayingViewNum == 2) {
          listAviArrange.Remove(10);
        } else if (gcAppMng.iPPPlayingViewNum == 3) {
          listAviArrange.Remove(11);
        } else if (gcAppMng.iPPPlayingViewNum == 4) {
          listAviArrange.Remove(12);
        }
        break;
      case(6):
        listAviArrange.Remove(13);
        break;
      case(7):
        listAviArrange.Remove(14);
        break;
    }

    // The loop counts from 1 and reads index i - 1. The list is not changed inside the loop, so
    // every remaining number is visited once.
    for (int i = 1; i <= listAviArrange.Count; i++) {
      // Each number is sent back to its list field by reference. Values outside 1–14 cannot occur
      // here, because the list only ever holds 1–14.
      switch (listAviArrange[i - 1]) {
        case(1):
          this.execListObjDestroy(ref gcGameMng.listObj1);
          break;
        case(2):
          this.execListObjDestroy(ref gcGameMng.listObj2);
          break;
        case(3):
          this.execListObjDestroy(ref gcGameMng.listObj3);
          break;
        case(4):
          this.execListObjDestroy(ref gcGameMng.listObj4);
          break;
        case(5):
          this.execListObjDestroy(ref gcGameMng.listObj5);
          break;
        case(6):
          this.execListObjDestroy(ref gcGameMng.listObj6);
          break;
        case(7):
          this.execListObjDestroy(ref gcGameMng.listObj7);
          break;
        case(8):
          this.execListObjDestroy(ref gcGameMng.listObj8);
          break;
        case(9):
          this.execListObjDestroy(ref gcGameMng.listObj9);
          break;
        case(10):
          this.execListObjDestroy(ref gcGameMng.listObj10);
          break;
        case(11):
          this.execListObjDestroy(ref gcGameMng.listObj11);
          break;
        case(12):
          this.execListObjDestroy(ref gcGameMng.listObj12);
          break;
        case(13):
          this.execListObjDestroy(ref gcGameMng.listObj13);
          break;
        case(14):
          this.execListObjDestroy(ref gcGameMng.listObj14);
          break;
        default:
          break;
      }
    }

    // Asks Unity to release assets that no live object references any more, now that the other
    // views' instances are gone. The unload runs asynchronously and is not awaited here.
    Resources.UnloadUnusedAssets();
  }

  /// <summary>
  /// Destroys every non-null game object held by the list and then empties the list, so no entry
  /// keeps a reference to a destroyed object. A null or empty list is left untouched. Unity's
  /// Destroy takes effect at the end of the frame, so the objects still exist until then.
  /// </summary>
  public virtual void execListObjDestroy(ref List<MyObjDataType> refListMODT) {
    if (refListMODT != null && 0 < refListMODT.Count) {
      for (int i = 0; i < refListMODT.Count; i++) {
        if (refListMODT[i].goObj != null) {
          Destroy(refListMODT[i].goObj);
        }
      }
      refListMODT.Clear();
    }
  }
  /// <summary>
  /// Builds the interactive objects for the current view into that view's list. Each addMODT is
  /// followed by setParrent, which puts the object under goPanel1 with unit scale and a zero
  /// vector, and by setBm, which wires a MainPanel button function before the next object is added.
  /// Door buttons call ctrlChgView with a room/view string pair, such as "4", "1", in the same
  /// format the footer buttons use. Zoom buttons call ctrlZmIn with a target name.
  /// </summary>
  public virtual void setCommonObj() {
    // Scratch entry that is reused for the Nameplate and MailingMouth entries of room 4.
    MyObjDataType uMODT = new MyObjDataType();
    // Index of the R4V1Door entry within list 8, found by name.
    int iTargetNum = 0;

    switch (gcAppMng.iPPPlayingRoomNum) {
      case(1):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            MyClass.addMODT(ref gcGameMng.listObj1, "R1V1Door", gcGameMng.strPrefabPathCommon + "Common/View/R1V1Door");
            MyClass.setParrent(ref gcGameMng.listObj1, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj1, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            MyClass.addMODT(ref gcGameMng.listObj1, "R1V1Groove", gcGameMng.strPrefabPathCommon + "Common/View/R1V1Groove");
            MyClass.setParrent(ref gcGameMng.listObj1, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj1, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "Groove" });
            break;
          case(2):
            MyClass.addMODT(ref gcGameMng.listObj2, "R1V2Door", gcGameMng.strPrefabPathCommon + "Common/View/R1V2Door");
            MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj2, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            MyClass.addMODT(ref gcGameMng.listObj2, "R1V2Groove", gcGameMng.strPrefabPathCommon + "Common/View/R1V2Groove");
            MyClass.setParrent(ref gcGameMng.listObj2, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj2, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "Groove" });
            break;
          case(3):
            MyClass.addMODT(ref gcGameMng.listObj3, "R1V3Door", gcGameMng.strPrefabPathCommon + "Common/View/R1V3Door");
            MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj3, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            break;
        }
        break;
      case(2):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            MyClass.addMODT(ref gcGameMng.listObj4, "R2V1Door", gcGameMng.strPrefabPathCommon + "Common/View/R2V1Door");
            MyClass.setParrent(ref gcGameMng.listObj4, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj4, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            MyClass.addMODT(ref gcGameMng.listObj4, "R2V1Groove", gcGameMng.strPrefabPathCommon + "Common/View/R2V1Groove");
            MyClass.setParrent(ref gcGameMng.listObj4, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj4, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "Groove" });
            break;
          case(2):
            MyClass.addMODT(ref gcGameMng.listObj5, "R2V2Door", gcGameMng.strPrefabPathCommon + "Common/View/R2V2Door");
            MyClass.setParrent(ref gcGameMng.listObj5, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj5, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            MyClass.addMODT(ref gcGameMng.listObj5, "R2V2Groove", gcGameMng.strPrefabPathCommon + "Common/View/R2V2Groove");
            MyClass.setParrent(ref gcGameMng.listObj5, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj5, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "Groove" });
            break;
          case(3):
            MyClass.addMODT(ref gcGameMng.listObj6, "R2V3Door", gcGameMng.strPrefabPathCommon + "Common/View/R2V3Door");
            MyClass.setParrent(ref gcGameMng.listObj6, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj6, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "4", "1" });
            break;
        }
        break;
      case(3):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            MyClass.addMODT(ref gcGameMng.listObj7, "R3V1FireHydrantBtn", gcGameMng.strPrefabPathCommon + "Common/View/R3V1FireHydrantBtn");
            MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj7, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "FireHydrant" });
            MyClass.addMODT(ref gcGameMng.listObj7, "R3V1DustChuteBtn", gcGameMng.strPrefabPathCommon + "Common/View/R3V1DustChuteBtn");
            MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj7, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "DustChute" });
            break;
        }
        break;
      case(4):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            MyClass.addMODT(ref gcGameMng.listObj8, "R4V1Meter", gcGameMng.strPrefabPathCommon + "Common/View/R4V1Meter");
            MyClass.setParrent(ref gcGameMng.listObj8, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj8, "ctrlZmIn", EnBtnTarget.MainPanel,
                          new string[] { "Meter" });
            // The R4V1Door entry passes extra flags to addMODT and gets ctrlRoomDoor with no
            // arguments, unlike the other doors.
            MyClass.addMODT(ref gcGameMng.listObj8, "R4V1Door", gcGameMng.strPrefabPathCommon + "Common/View/R4V1Door",
                            true, false, true, true);
            MyClass.setParrent(ref gcGameMng.listObj8, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj8, "ctrlRoomDoor", EnBtnTarget.MainPanel);
            // An empty entry is appended first, taken back with getListLast, filled, and then
            // written into the last slot. Example: if list 8 holds Meter and Door, the Nameplate
            // entry goes to index 2 and MailingMouth to index 3.
            gcGameMng.listObj8.Add(new MyObjDataType());
            uMODT = MyClass.getListLast(ref gcGameMng.listObj8);
            uMODT.strObjName = "Nameplate";
            // The Nameplate and MailingMouth objects are children of the door instance, so the
            // door must be added to list 8 before this lookup.
            iTargetNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj8, "R4V1Door");
            // When getMODTTargetNum returns 9999, the child lookups are skipped. The Nameplate
            // entry then stays in the list with only its name set, and no MailingMouth entry is
            // added.
            if (iTargetNum != 9999) {
              // Transform.FindChild gives null if the door prefab has no child with this name, and
              // reading .gameObject would then throw. The TweenPosition component is cached on the
              // entry alongside the object.
              uMODT.goObj = gcGameMng.listObj8[iTargetNum].goObj.transform.FindChild("Nameplate").gameObject;
              uMODT.twpObj = uMODT.goObj.GetComponent<TweenPosition>();
              // Writes the filled entry back into the slot that was appended above.
              gcGameMng.listObj8[gcGameMng.listObj8.Count - 1] = uMODT;
              gcGameMng.listObj8.Add(new MyObjDataType());
              uMODT = MyClass.getListLast(ref gcGameMng.listObj8);
              uMODT.strObjName = "MailingMouth";
              uMODT.goObj = gcGameMng.listObj8[iTargetNum].goObj.transform.FindChild("MailingMouth").gameObject;
              gcGameMng.listObj8[gcGameMng.listObj8.Count - 1] = uMODT;
            }
            break;
        }
        break;
      case(5):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            MyClass.addMODT(ref gcGameMng.listObj9, "R5V1PassageMove", gcGameMng.strPrefabPathCommon + "Common/View/R5V1PassageMove");
            MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            // The passage button leads back to the room and view last stored by setFooterBtn in
            // rooms 1 or 2. The button is built from the values present at this call, so it goes
            // wherever those fields point now.
            MyClass.setBm(ref gcGameMng.listObj9, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { gcGameMng.iPassageRoomNum.ToString(), gcGameMng.iPassageViewNum.ToString() });
            break;
          case(2):
            MyClass.addMODT(ref gcGameMng.listObj10, "R5V2Veranda", gcGameMng.strPrefabPathCommon + "Common/View/R5V2Veranda");
            MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MyClass.setBm(ref gcGameMng.listObj10, "ctrlChgView", EnBtnTarget.MainPanel,
                          new string[] { "5", "4" });
            break;
          // Room 5 views 3 and 4, and rooms 6 and 7, add no objects, so their lists stay empty.
          case(3):
            break;
          case(4):
            break;
        }
        break;
      case(6):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            break;
        }
        break;
      case(7):
        switch (gcAppMng.iPPPlayingViewNum) {
          case(1):
            break;
        }
        break;
    }
    uMODT.goObj = null;
    iTargetNum = 0;
  }

  /// <summary>
  /// Hides all three footer buttons without changing their targets or arguments.
  /// </summary>
  public void setNonActiveFooterBtn() {
    gcGameMng.goFCenter.SetActive(false);
    gcGameMng.goFLeft.SetActive(false);
    gcGameMng.goFRight.SetActive(false);
  }

  /// <summary>
  /// Sets the footer buttons for the current view. It hides all three first, then shows only those
  /// the view uses, and finally calls ctrlFooterExtends. Outside a zoom, the buttons call
  /// ctrlChgView with a room/view string pair. Example: room 1 view 2 sends the right button to
  /// "1","3" and the left to "1","1". During a zoom without an item, only the centre button shows
  /// and it calls ctrlZmOut.
  /// </summary>
  public void setFooterBtn() {
    gcGameMng.goFCenter.SetActive(false);
    gcGameMng.goFLeft.SetActive(false);
    gcGameMng.goFRight.SetActive(false);

    // The normal navigation layout is used only when neither bZm nor bZmItem is set.
    if (!gcGameMng.bZm && !gcGameMng.bZmItem) {
      // Target and function name are reset for all three buttons, so a centre button left set to
      // ctrlZmOut by a zoom goes back to ctrlChgView.
      gcGameMng.bmFCenter.BtnTarget = EnBtnTarget.MainPanel;
      gcGameMng.bmFLeft.BtnTarget = EnBtnTarget.MainPanel;
      gcGameMng.bmFRight.BtnTarget = EnBtnTarget.MainPanel;

      gcGameMng.bmFCenter.strFuncName = "ctrlChgView";
      gcGameMng.bmFLeft.strFuncName = "ctrlChgView";
      gcGameMng.bmFRight.strFuncName = "ctrlChgView";

      switch (gcAppMng.iPPPlayingRoomNum) {
        case(1):
          if (gcAppMng.iPPPlayingViewNum == 1) {
            // In rooms 1 and 2, views 1–3 form a ring for the right and left buttons, and both
            // rooms' view 3 goes right to room 3 view 1. For an unknown view, the arguments from
            // the previous call are left as they were.
            gcGameMng.bmFRight.strArrArg = new string[] {"1", "2"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"3", "1"};
          } else if (gcAppMng.iPPPlayingViewNum == 2) {
            gcGameMng.bmFRight.strArrArg = new string[] {"1", "3"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"1", "1"};
          } else if (gcAppMng.iPPPlayingViewNum == 3) {
            gcGameMng.bmFRight.strArrArg = new string[] {"3", "1"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"1", "2"};
          }
          // Records this view as the passage origin. Rooms 4 and 6 and room 5's passage object
          // read it later to return here.
          gcGameMng.iPassageRoomNum = gcAppMng.iPPPlayingRoomNum;
          gcGameMng.iPassageViewNum = gcAppMng.iPPPlayingViewNum;
          gcGameMng.goFLeft.SetActive(true);
          gcGameMng.goFRight.SetActive(true);
          break;
        case(2):
          if (gcAppMng.iPPPlayingViewNum == 1) {
            gcGameMng.bmFRight.strArrArg = new string[] {"2", "2"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"3", "1"};
          } else if (gcAppMng.iPPPlayingViewNum == 2) {
            gcGameMng.bmFRight.strArrArg = new string[] {"2", "3"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"2", "1"};
          } else if (gcAppMng.iPPPlayingViewNum == 3) {
            gcGameMng.bmFRight.strArrArg = new string[] {"3", "1"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"2", "2"};
          }
          gcGameMng.iPassageRoomNum = gcAppMng.iPPPlayingRoomNum;
          gcGameMng.iPassageViewNum = gcAppMng.iPPPlayingViewNum;
          gcGameMng.goFLeft.SetActive(true);
          gcGameMng.goFRight.SetActive(true);
          break;
        case(3):
          if ( gcAppMng.iPPPlayingViewNum == 1) {
            // Room 3 view 1 chooses its neighbours by stage number: stages 1, 2, 4, 6 and 8 lead
            // to room 1 views 1 and 3, and stages 3, 5 and 7 lead to room 2 views 1 and 3. Any
            // other stage keeps the previous arguments while the buttons are still shown.
            if ( gcAppMng.iPPPlayingStgNum == 1 || gcAppMng.iPPPlayingStgNum == 2 ||  gcAppMng.iPPPlayingStgNum == 4 ||
                 gcAppMng.iPPPlayingStgNum == 6 || gcAppMng.iPPPlayingStgNum == 8) {
              gcGameMng.bmFRight.strArrArg = new string[] {"1", "1"};
              gcGameMng.bmFLeft.strArrArg = new string[] {"1", "3"};
            } else if ( gcAppMng.iPPPlayingStgNum == 3 || gcAppMng.iPPPlayingStgNum == 5 || gcAppMng.iPPPlayingStgNum == 7) {
              gcGameMng.bmFRight.strArrArg = new string[] {"2", "1"};
              gcGameMng.bmFLeft.strArrArg = new string[] {"2", "3"};
            }
          }
          gcGameMng.goFLeft.SetActive(true);
          gcGameMng.goFRight.SetActive(true);
          break;
        case(4):
          if (gcAppMng.iPPPlayingViewNum == 1) {
            // Room 4's single centre button returns to the stored passage room and view. If
            // neither room 1 nor room 2 has stored one yet, the fields hold whatever GameMng
            // started with.
            gcGameMng.bmFCenter.strArrArg = new string[] {gcGameMng.iPassageRoomNum.ToString(), gcGameMng.iPassageViewNum.ToString()};
          }
          gcGameMng.goFCenter.SetActive(true);
          break;
        case(5):
          // Room 5 views 1–3 form a ring with left and right buttons. View 4 shows only a centre
          // button, which leads back to view 2.
          if (gcAppMng.iPPPlayingViewNum == 1) {
            gcGameMng.bmFRight.strArrArg = new string[] {"5", "2"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"5", "3"};
            gcGameMng.goFLeft.SetActive(true);
            gcGameMng.goFRight.SetActive(true);
          } else if (gcAppMng.iPPPlayingViewNum == 2) {
            gcGameMng.bmFRight.strArrArg = new string[] {"5", "3"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"5", "1"};
            gcGameMng.goFLeft.SetActive(true);
            gcGameMng.goFRight.SetActive(true);
          } else if (gcAppMng.iPPPlayingViewNum == 3) {
            gcGameMng.bmFRight.strArrArg = new string[] {"5", "1"};
            gcGameMng.bmFLeft.strArrArg = new string[] {"5", "2"};
            gcGameMng.goFLeft.SetActive(true);
            gcGameMng.goFRight.SetActive(true);
          } else if (gcAppMng.iPPPlayingViewNum == 4) {
            gcGameMng.bmFCenter.strArrArg = new string[] {"5", "2"};
            gcGameMng.goFCenter.SetActive(true);
          }
          break;
        case(6):
          if (gcAppMng.iPPPlayingViewNum == 1) {
            // Room 6 view 1 returns to the stored passage room and view, like room 4.
            gcGameMng.bmFCenter.strArrArg = new string[] {gcGameMng.iPassageRoomNum.ToString(), gcGameMng.iPassageViewNum.ToString()};
            gcGameMng.goFCenter.SetActive(true);
          }
          break;
        case(7):
          // Room 7 view 1 shows no footer button, because all three were hidden at the top of the
          // method.
          if (gcAppMng.iPPPlayingViewNum == 1) {

          }
          break;
      }
    } else {
      gcGameMng.goFCenter.SetActive(false);
      gcGameMng.goFLeft.SetActive(false);
      gcGameMng.goFRight.SetActive(false);
      // During an item zoom, all footer buttons stay hidden; otherwise the centre button becomes
      // the zoom-out control.
      if (gcGameMng.bZmItem) {

      } else {
        gcGameMng.bmFCenter.BtnTarget = EnBtnTarget.MainPanel;
        gcGameMng.bmFCenter.strFuncName = "ctrlZmOut";
        gcGameMng.goFCenter.SetActive(true);
      }
    }
    // Called after the final visibility is set, on both the zoom and navigation paths.
    gcGameMng.ctrlFooterExtends();
  }

  public void memRelease () {

  }
}
