/*
 * Runs one puzzle stage on top of StgBase. Each time the view changes, ctrlChgViewExtend rebuilds
 * the tappable objects for the current room and view from this class's progress fields. Tap
 * handlers are registered by name through MyClass.setBm and come back into the public methods
 * here. Progress moves through item pickups (getItemExtends), item use on the stair lock and the
 * room door, a wall that breaks after five taps, and a chain of talks that ends in a timed
 * happy-ending sequence. Scene objects live in the shared gcGameMng lists, so handlers find them
 * again by name with getMODTTargetNum before changing or destroying them.
 */
#region using
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MySystem;
#endregion using
/// <summary>
/// Stage overrides of StgBase hooks, plus public handlers that are referred to by name in setBm
/// calls and as talk callbacks. Method names and those strings have to stay in step.
/// </summary>
public class Stg3 : StgBase
{

    /// <summary>
    /// Story progress. It is 0 until talk 5 in room 6 view 1 sets it to 1. The scream in room 2
    /// view 3 sets it to 2, and from 2 upward the Dead object appears in room 5 view 3.
    /// </summary>
    private int                 iTalkState;
    /// <summary>
    /// Set by setStandFlg after talk 1. While it is false, ctrlChgViewExtend keeps showing the
    /// standing character in room 5 view 2.
    /// </summary>
    private bool                bTalkKiyoko = false;
    /// <summary>
    /// True once the RoomKey has been spent on the door. From then on the door opens without the
    /// key selected, and the meter zoom no longer offers the key.
    /// </summary>
    private bool                bUseRoomKey = false;
    /// <summary>
    /// 0 while the hammer lies in room 5 view 4, 1 once it is picked up, 2 after it breaks on the
    /// third hit against the lock.
    /// </summary>
    private int                 iHammerState;
    /// <summary>
    /// 0 while the spanner is in the fire hydrant zoom, 1 while it is held, 2 once it has been set
    /// on the stair lock.
    /// </summary>
    private int                 iSpannerState;
    /// <summary>
    /// Taps on the wall crack, which stop counting at 5. A value of 3 selects the second crack
    /// sprite, and 5 means the wall is broken.
    /// </summary>
    private int                 iWallTapNum;
    /// <summary>
    /// Hammer hits made after the spanner is set. The third hit breaks the lock.
    /// </summary>
    private int                 iHammerUseNum;
    /// <summary>
    /// True after the hammer breaks the lock. From then on, taps on the stair door advance
    /// iStairDoorState instead of showing the locked talk.
    /// </summary>
    private bool                bStairDoorOpen = false;
    /// <summary>
    /// Stair door progress: 0 bar still locked, 1 bar unlocked, 2 door open with the stair move
    /// object shown. Any tap after that changes the view.
    /// </summary>
    private int                 iStairDoorState;
    /// <summary>
    /// Set the first time the Dead object is shown, so the cut-in plays only once. Once set, it
    /// enables talk 16 in room 6 view 1.
    /// </summary>
    private bool                bLookDead = false;
    /// <summary>
    /// Taps on the Dead object. It only rises while iPPTrueEnd is 1.
    /// </summary>
    private int                 iDeadTap = 0;

    /// <summary>
    /// Scratch index shared by all lookups. Each read follows a getMODTTargetNum assignment in the
    /// same method.
    /// </summary>
    private int                 iElementNum    = 9999;
    /// <summary>
    /// Scratch list entry. It is fetched with getListLast, filled in, then stored back at the
    /// list's last index.
    /// </summary>
    private MyObjDataType       S_MODT;

	public Stg3()
	{

	}

    /// <summary>
    /// Rebuilds stage objects after a view change. The first check stands on its own. The remaining
    /// checks form one else-if chain, so at most one of them runs per call, and an earlier branch
    /// wins whenever conditions overlap.
    /// </summary>
    public override void ctrlChgViewExtend()
    {
        // Runs independently of the chain below. The standing character appears in room 5 view 2
        // with passage view 2 until talk 1 sets bTalkKiyoko.
        if(bTalkKiyoko == false &&
            gcAppMng.iPPPlayingRoomNum == 5 &&
            gcAppMng.iPPPlayingViewNum == 2 &&
            gcGameMng.iPassageViewNum == 2
          )
        {
            ctrlStandChara(3, 1, new Vector3(1,1,1), new Vector3(-272.0f,-20,0));
        }
        // The magazine appears in room 5 view 2, passage 2/2, until gcItem reports it as got. The
        // "Magazine" case of getItemExtends then removes it from listObj10.
        if( gcAppMng.iPPPlayingRoomNum == 5 &&
            gcAppMng.iPPPlayingViewNum == 2 &&
            gcGameMng.iPassageRoomNum == 2 &&
            gcGameMng.iPassageViewNum == 2 &&
            gcItem.chkTargetItemGet("Magazine") == false
          )
        {
            MyClass.addMODT(
                            ref gcGameMng.listObj10,
                            "Magazine",
                            gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3Magazine",
                            true
                           );

            // Every object built here goes under goPanel1 at unit scale and zero offset.
            MyClass.setParrent(ref gcGameMng.listObj10,
                               ref gcGameMng.goPanel1,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            // The argument "Magazine" matches the getItemExtends case that destroys this object.
            MyClass.setBm(ref gcGameMng.listObj10, "getItem", EnBtnTarget.MainPanel, new string[]{"Magazine"});

        }

        else if( gcAppMng.iPPPlayingRoomNum == 5 &&
                 gcAppMng.iPPPlayingViewNum == 4 &&
                 gcGameMng.iPassageRoomNum == 2  &&
                 gcGameMng.iPassageViewNum == 2  &&
                 iHammerState == 0
               )
        {
            // The hammer is created only while iHammerState is 0. Once it is held (1) or broken
            // (2), it is never recreated.
            MyClass.addMODT(
                            ref gcGameMng.listObj12,
                            "Hammer",
                            gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3Hammer",
                            true
                           );

            MyClass.setParrent(ref gcGameMng.listObj12,
                               ref gcGameMng.goPanel1,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObj12, "getItem", EnBtnTarget.MainPanel, new string[]{"Hammer"});
        }

        else if( gcAppMng.iPPPlayingRoomNum == 5 &&
                 gcAppMng.iPPPlayingViewNum == 2 &&
                 gcGameMng.iPassageRoomNum == 2  &&
                 gcGameMng.iPassageViewNum == 3
               )
        {
            // The wall is rebuilt in its base form on every visit, then brought up to date from
            // iWallTapNum to match what ctrlWallCrack did live. Example: after four taps,
            // iWallTapNum 4 fails the 5 test and passes the 3 test, so only the crack2 sprite is
            // set.
            MyClass.addMODT(
                            ref gcGameMng.listObj10,
                            "WallCrack",
                            gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3WallCrack",
                            true,  //Active
                            false, //UIButton
                            true //BoxCollider
                           );

            // With five taps the wall is broken: the wall takes the stg02_bg7_3_born sprite and
            // its Crack child is activated.
            if(5 <= iWallTapNum)
            {
                S_MODT = MyClass.getListLast(ref gcGameMng.listObj10);
                S_MODT.uisObj.spriteName = "stg02_bg7_3_born";

                gcAppMng.goTmp = S_MODT.goObj.transform.FindChild("Crack").gameObject;
                gcAppMng.goTmp.SetActive(true);
                gcAppMng.goTmp = null;

                // The MemoryCard child is shown only when iPPNormalEnd is 1 and gallery state 1 is
                // still "0". Tapping it passes "2" to getMemoryCard.
                if(gcAppMng.iPPNormalEnd == 1 && 
                   gcAppMng.strArrGalleryState[1] == "0"
                  )
                {
                    gcAppMng.goTmp = S_MODT.goObj.transform.FindChild("MemoryCard").gameObject;
                    MyClass.setBm(ref gcAppMng.goTmp, "getMemoryCard", EnBtnTarget.MainPanel, new string[]{"2"});
                    gcAppMng.goTmp.SetActive(true);
                    gcAppMng.goTmp = null;
                }
            }
            else if(3 <= iWallTapNum)
            {
                S_MODT = MyClass.getListLast(ref gcGameMng.listObj10);
                S_MODT.uisObj.spriteName = "stg02_bg7_3_crack2";
            }

            MyClass.setParrent(ref gcGameMng.listObj10,
                               ref gcGameMng.goPanel1,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            // Every tap goes to ctrlWallCrack, even after the break, where it only shows talk 10.
            MyClass.setBm(ref gcGameMng.listObj10, "ctrlWallCrack", EnBtnTarget.MainPanel);

        }

        else if( iTalkState == 0 &&
                 gcAppMng.iPPPlayingRoomNum == 6 &&
                 gcAppMng.iPPPlayingViewNum == 1
               )
        {
            // Setting 1 before the talk starts stops this branch from firing again on the next
            // change to room 6 view 1.
            iTalkState = 1;
            ctrlCharaTalkStart(new string[]{"5"});
            gcView.setNonActiveFooterBtn();
        }
        else if( iTalkState == 1 &&
                 gcAppMng.iPPPlayingRoomNum == 2 &&
                 gcAppMng.iPPPlayingViewNum == 3
               )
        {
            // Input stays blocked by goAllNone until scHimei clears it 1 s later.
            iTalkState = 2;
            GameSE.instance.PlaySE("Himei");
            gcGameMng.goAllNone.SetActive(true);
            StartCoroutine ("scHimei");
        }
        else if( 2 <= iTalkState &&
                 gcAppMng.iPPPlayingRoomNum == 5 &&
                 gcAppMng.iPPPlayingViewNum == 3 &&
                 gcGameMng.iPassageRoomNum == 2 &&
                 gcGameMng.iPassageViewNum == 2
               )
        {
            // From the scream onward, room 5 view 3 with passage 2/2 shows the Dead object, and
            // each tap goes to ctrlDeadTap.
            MyClass.addMODT(
                            ref gcGameMng.listObj11,
                            "Dead",
                            gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3Dead"
                           );

            MyClass.setParrent(ref gcGameMng.listObj11,
                               ref gcGameMng.goPanel1,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObj11, "ctrlDeadTap", EnBtnTarget.MainPanel);

            // Only the first visit plays the cut-in. Later visits show the object alone.
            if(bLookDead == false)
            {
                bLookDead = true;
                setDeadCutIn(gcGameMng.strPrefabPathCommon+"Stg3/Stg3DeadCutIn");
            }
        }
        else if( bLookDead == true &&
                 gcAppMng.iPPPlayingRoomNum == 6 &&
                 gcAppMng.iPPPlayingViewNum == 1
               )
        {
            // Each arrival in room 6 view 1 after the Dead object was seen starts talk 16. The
            // earlier iTalkState 0 branch cannot take precedence, because bLookDead is only set
            // once iTalkState is at least 2.
            ctrlCharaTalkStart(new string[]{"16"});
            gcView.setNonActiveFooterBtn();
        }
    }

    /// <summary>
    /// Runs 1 s after the scream. It starts talk 11, hides goPanel4 and lifts the goAllNone input
    /// block set by ctrlChgViewExtend.
    /// </summary>
    private IEnumerator scHimei()
    {
        yield return new WaitForSeconds(1.0f);
        ctrlCharaTalkStart(new string[]{"11"});
        gcView.setNonActiveFooterBtn();
        gcGameMng.goPanel4.SetActive(false);
        gcGameMng.goAllNone.SetActive(false);
    }

    /// <summary>
    /// Tap handler for the Dead object. With iPPTrueEnd 1, taps 1 to 9 show talk 12 and raise
    /// iDeadTap to 9. Tap 10 skips talk 12 (9 is not below 9), raises the count to 10 and starts
    /// talk "21","1", and every later tap repeats that talk. Without the true end iDeadTap stays 0,
    /// so every tap shows talk 12.
    /// </summary>
    public void ctrlDeadTap()
    {
        if(iDeadTap < 9)
        {
            ctrlMyTalkStart(new string[]{"12"});
            gcView.setNonActiveFooterBtn();
        }
        if(gcAppMng.iPPTrueEnd == 1)
        {
            iDeadTap++;
            if(10 <= iDeadTap)
            {
                ctrlCharaTalkOnlyStart(new string[]{"21","1"});
                gcView.setNonActiveFooterBtn();
            }
        }
    }

    /// <summary>
    /// Destroys only the Dead object's GameObject; its listObj11 entry stays in the list. The open
    /// character talk is then ended before talk 23 starts, so the two talks do not overlap.
    /// </summary>
    public void setWakeUp()
    {
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj11, "Dead");
        Destroy(gcGameMng.listObj11[iElementNum].goObj);

        ctrlCharaTalkEnd();
        ctrlCharaTalkStart(new string[]{"23"});
        gcView.setNonActiveFooterBtn();
    }

    /// <summary>
    /// Start of the ending chain. Each talk names the next step as its callback: talk 53 leads to
    /// ctrlHappyEnd2, talk 54 leads to ctrlHappyEnd3, which fades and starts scHappyEnd.
    /// </summary>
    public void ctrlHappyEnd()
    {
        ctrlCharaTalkEnd();
        ctrlMyTalkStart(new string[]{"53","ctrlHappyEnd2"});
        gcView.setNonActiveFooterBtn();
    }

    public void ctrlHappyEnd2()
    {
        ctrlMyTalkEnd();
        ctrlMyTalkStart(new string[]{"54","ctrlHappyEnd3"});
        gcView.setNonActiveFooterBtn();
    }

    public void ctrlHappyEnd3()
    {
        // The fade starts here. scHappyEnd waits 1.1 s before tearing anything down.
        setFadeInOut();
        StartCoroutine ("scHappyEnd");
    }

    /// <summary>
    /// Ending timeline: after 1.1 s the stage is torn down and the scrolling log is shown; 17 s
    /// later a fade starts; 1.1 s after that the log is replaced by the ending screen; 1.3 s later
    /// HappyMessage is shown, and 0.5 s later Top. That is 1.1+17+1.1+1.3+0.5 = 21 s in all.
    /// </summary>
    private IEnumerator scHappyEnd()
    {
        yield return new WaitForSeconds(1.1f);
        ctrlMyTalkEnd();
        // Objects tagged DestroySceneChange are destroyed before the lists drop their references
        // to them.
        MyClass.setDestroyTargetTag("DestroySceneChange");


        // Only listObj1 gets a fresh list, because all ending objects go into it. Every other
        // stage list is set to null.
        gcGameMng.listObj1  = new List<MyObjDataType>();
        gcGameMng.listObj2  = null;
        gcGameMng.listObj3  = null;
        gcGameMng.listObj4  = null;
        gcGameMng.listObj5  = null;
        gcGameMng.listObj6  = null;
        gcGameMng.listObj7  = null;
        gcGameMng.listObj8  = null;
        gcGameMng.listObj9  = null;
        gcGameMng.listObj10  = null;
        gcGameMng.listObj11  = null;
        gcGameMng.listObj12  = null;
        gcGameMng.listObj13  = null;
        gcGameMng.listObj14  = null;

        // Runs after the references are dropped, so assets no longer used by any object can be
        // unloaded.
        Resources.UnloadUnusedAssets();

        chgBgm("happyend");

        MyClass.addMODT(
                        ref gcGameMng.listObj1,
                        "HappyEndingLog",
                        gcGameMng.strPrefabPathCommon+"Ending/HappyEndingLog"
                       );

        MyClass.setParrent(ref gcGameMng.listObj1,
                           ref gcGameMng.goPanel8,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        // The log's Text child gets its own entry. Enabling its TweenPosition starts the scroll.
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj1, "HappyEndingLog");
        gcGameMng.listObj1.Add(new MyObjDataType());
        S_MODT = MyClass.getListLast(ref gcGameMng.listObj1);
        S_MODT.strObjName = "Text";
        S_MODT.goObj = gcGameMng.listObj1[iElementNum].goObj.transform.FindChild(S_MODT.strObjName).gameObject;
        S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition> ();
        S_MODT.twpObj.enabled = true;
        gcGameMng.listObj1[gcGameMng.listObj1.Count-1] = S_MODT;

        // The log runs for 17 s before the next fade.
        yield return new WaitForSeconds(17.0f);
        setFadeInOut();
        yield return new WaitForSeconds(1.1f);
        // A second teardown removes the log before the final screen is built.
        MyClass.setDestroyTargetTag("DestroySceneChange");

        gcGameMng.listObj1  = new List<MyObjDataType>();
        Resources.UnloadUnusedAssets();
        MyClass.addMODT(
                        ref gcGameMng.listObj1,
                        "HappyEnding",
                        gcGameMng.strPrefabPathCommon+"Ending/HappyEnding"
                       );

        MyClass.setParrent(ref gcGameMng.listObj1,
                           ref gcGameMng.goPanel8,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        // Leaves 1.3 s before the HappyMessage child is activated.
        yield return new WaitForSeconds(1.3f);

        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj1, "HappyEnding");
        gcGameMng.listObj1.Add(new MyObjDataType());
        S_MODT = MyClass.getListLast(ref gcGameMng.listObj1);
        S_MODT.strObjName = "HappyMessage";
        S_MODT.goObj = gcGameMng.listObj1[iElementNum].goObj.transform.FindChild(S_MODT.strObjName).gameObject;
        S_MODT.goObj.SetActive(true);
        // The TweenAlpha is stored on the entry, but it is not enabled here.
        S_MODT.twaObj = S_MODT.goObj.GetComponent<TweenAlpha> ();
        gcGameMng.listObj1[gcGameMng.listObj1.Count-1] = S_MODT;

        yield return new WaitForSeconds(0.5f);
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj1, "HappyEnding");
        gcGameMng.listObj1.Add(new MyObjDataType());
        S_MODT = MyClass.getListLast(ref gcGameMng.listObj1);
        S_MODT.strObjName = "Top";
        S_MODT.goObj = gcGameMng.listObj1[iElementNum].goObj.transform.FindChild(S_MODT.strObjName).gameObject;
        S_MODT.goObj.SetActive(true);
        gcGameMng.listObj1[gcGameMng.listObj1.Count-1] = S_MODT;
    }

    /// <summary>
    /// Called when the Dead cut-in ends. It lifts the goAllNone block and starts character talk 12.
    /// </summary>
    public void ctrlDeadCutInEnd()
    {
        gcGameMng.goAllNone.SetActive(false);
        ctrlCharaTalkStart(new string[]{"12"});
        gcView.setNonActiveFooterBtn();
    }

    /// <summary>
    /// Builds the stair door: the StairDoorLock sprite with ctrlStairDoor on tap, plus entries for
    /// its KeyLock and BarLock children. Spanner and door progress are then replayed from the
    /// fields. All entries go into listObj3 and are found again by name with getMODTTargetNum.
    /// </summary>
    public override void setCommonObjExtendStairDoor()
    {
        MyClass.addMODT(
                        ref gcGameMng.listObj3,
                        "StairDoorLock",
                        gcGameMng.strPrefabPathCommon+"Common/View/R2StairDoorLock",
                        false,//Active
                        false,//UIButton
                        true,//BoxCollider
                        true
                       );

        MyClass.setParrent(ref gcGameMng.listObj3,
                           ref gcGameMng.goPanel1,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel);

        // KeyLock gets its own entry so it can be destroyed by name when the lock breaks.
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
        gcGameMng.listObj3.Add(new MyObjDataType());
        S_MODT = MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "KeyLock";
        S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("KeyLock").gameObject;
        gcGameMng.listObj3[gcGameMng.listObj3.Count-1] = S_MODT;

        // If the door is already open, KeyLock is destroyed and its entry removed at once. This
        // matches the state ctrlStairDoorKeyLock leaves behind.
        if(bStairDoorOpen == true)
        {
            iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
            Destroy(gcGameMng.listObj3[iElementNum].goObj);
            gcGameMng.listObj3.RemoveAt(iElementNum);
        }

        // The empty entry is added first, so getListLast returns the new BarLock slot. The
        // StairDoorLock index it looks up is not moved by an append. BarLock keeps its UISprite so
        // its sprite can be swapped later.
        gcGameMng.listObj3.Add(new MyObjDataType());
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
        S_MODT = MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "BarLock";
        S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("BarLock").gameObject;
        S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite>();
        gcGameMng.listObj3[gcGameMng.listObj3.Count-1] = S_MODT;

        // If the spanner is set but the lock is not yet broken, the SetSpanner overlay is
        // recreated with the same tap handler it had when first placed.
        if( bStairDoorOpen == false &&
            iSpannerState == 2
          )
        {
            MyClass.addMODT(
                            ref gcGameMng.listObj3,
                            "SetSpanner",
                            gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3SetSpanner",
                            false,//Active
                            false,//UIButton
                            false,//BoxCollider
                            true
                           );

            MyClass.setParrent(ref gcGameMng.listObj3,
                               ref gcGameMng.goPanel1,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoorKeyLock", EnBtnTarget.MainPanel);
        }

        // Replays door progress. State 1 shows the unlocked bar and door2. State 2 also shows
        // door3 and the stair move object, matching ctrlStairDoor's first two taps. State 0 leaves
        // the prefab sprites as they are.
        if(bStairDoorOpen == true)
        {
            switch(iStairDoorState)
            {
                case 1:
                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";
                break;
                case 2:
                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

                    MyClass.addMODT(
                                    ref gcGameMng.listObj3,
                                    "R2V3StairMove",
                                    gcGameMng.strPrefabPathCommon+"Common/View/R2V3StairMove"
                                   );

                    MyClass.setParrent(ref gcGameMng.listObj3,
                                       ref gcGameMng.goPanel1,
                                       new Vector3(1, 1, 1),
                                       new Vector3(0, 0, 0)
                                      );
                break;
            }
        }
    }

    /// <summary>
    /// Item use on the closed lock. A selected spanner is spent, sets iSpannerState to 2 and adds
    /// the overlay. A hammer with the spanner set needs three hits. A hammer without the spanner
    /// gives talk 11, and any other choice gives talk 1. Once the door is open, this handler does
    /// nothing.
    /// </summary>
    public override void ctrlStairDoorKeyLock()
    {
        if(bStairDoorOpen == false)
        {
            if(gcItem.chkTargetItemChoice("Spanner"))
            {
                GameSE.instance.PlaySE("Spanner");
                gcItem.setItemCost("Spanner");
                iSpannerState = 2;

                MyClass.addMODT(
                                ref gcGameMng.listObj3,
                                "SetSpanner",
                                gcGameMng.strPrefabPathCommon+"Stg3/View/Stg3SetSpanner",
                                false,//Active
                                false,//UIButton
                                false,//BoxCollider
                                true
                               );

                MyClass.setParrent(ref gcGameMng.listObj3,
                                   ref gcGameMng.goPanel1,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );

                MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoorKeyLock", EnBtnTarget.MainPanel);
            }
            else if(gcItem.chkTargetItemChoice("Hammer"))
            {
                GameSE.instance.PlaySE("Hammer");

                if(iSpannerState == 2)
                {
                    // setStairDoorClose runs before the hit is counted. Trace: iHammerUseNum 0→1
                    // and 1→2 take the else path and block input for 1 s; 2→3 reaches 3 and opens
                    // the lock.
                    setStairDoorClose();
                    iHammerUseNum++;
                    if(3 <= iHammerUseNum)
                    {
                        GameSE.instance.PlaySE("SDUnlock1");
                        gcView.setNonActiveFooterBtn();
                        ctrlMyTalkStart(new string[]{"15","ctrlMyTalkEndZmItem"});
                        gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemHammerBreak");
                        MyClass.setParrent(ref gcAppMng.goTmp,
                                           ref gcGameMng.goPanel3,
                                           new Vector3(1, 1, 1),
                                           new Vector3(0, 0, 0)
                                          );
                        gcAppMng.goTmp = null;
                        setZmItemBg();

                        // Spending the hammer and setting iHammerState to 2 keeps
                        // ctrlChgViewExtend from recreating the floor hammer.
                        gcItem.setItemCost("Hammer");
                        iHammerState = 2;
                        bStairDoorOpen = true;

                        // Both entries are removed so that a rebuild through
                        // setCommonObjExtendStairDoor matches the open state. The KeyLock index is
                        // looked up after the first RemoveAt, because removal shifts the later
                        // indices.
                        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "SetSpanner");
                        Destroy(gcGameMng.listObj3[iElementNum].goObj);
                        gcGameMng.listObj3.RemoveAt(iElementNum);

                        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
                        Destroy(gcGameMng.listObj3[iElementNum].goObj);
                        gcGameMng.listObj3.RemoveAt(iElementNum);
                    }
                    else
                    {
                        gcGameMng.goAllNone.SetActive(true);
                        StartCoroutine ("scHammer");
                    }
                }
                else
                {
                    setStairDoorClose();
                    ctrlMyTalkStart(new string[]{"11"});
                    gcView.setNonActiveFooterBtn();
                }
            }
            else
            {
                setStairDoorClose();
                ctrlMyTalkStart(new string[]{"1"});
                gcView.setNonActiveFooterBtn();
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Lifts the input block 1 s after a non-final hammer hit.
    /// </summary>
    private IEnumerator scHammer()
    {
        yield return new WaitForSeconds(1.0f);
        gcGameMng.goAllNone.SetActive(false);
    }

    /// <summary>
    /// Tap on the door sprite. When open: state 0→1 unlocks the bar (door2); 1→2 opens the door
    /// (door3) and adds R2V3StairMove; 2 and above call ctrlChgView with "6","1". When closed: talk
    /// 1.
    /// </summary>
    public override void ctrlStairDoor()
    {
        if(bStairDoorOpen)
        {
            switch(iStairDoorState)
            {
                case 0:
                    iStairDoorState++;
                    GameSE.instance.PlaySE("SDUnlock2");

                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";
                break;
                case 1:
                    GameSE.instance.PlaySE("SDOpen");
                    iStairDoorState++;

                    iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj3,"StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

                    MyClass.addMODT(
                                    ref gcGameMng.listObj3,
                                    "R2V3StairMove",
                                    gcGameMng.strPrefabPathCommon+"Common/View/R2V3StairMove"
                                   );

                    MyClass.setParrent(ref gcGameMng.listObj3,
                                       ref gcGameMng.goPanel1,
                                       new Vector3(1, 1, 1),
                                       new Vector3(0, 0, 0)
                                      );
                break;
                default:
                    ctrlChgView(new string[]{"6","1"});
                break;
            }
        }
        else
        {
            setStairDoorClose();
            ctrlMyTalkStart(new string[]{"1"});
            gcView.setNonActiveFooterBtn();
        }
    }

    /// <summary>
    /// Only talk 1 sets the flag. Every other talk number is ignored.
    /// </summary>
    public override void setStandFlg(int iTalkNo)
    {
        if(iTalkNo == 1)
        {
            bTalkKiyoko = true;
        }
    }
    
    /// <summary>
    /// The passage view picks the case: 1 is closed, 3 is open, and 2 needs the RoomKey. Trace for
    /// view 2: the first time with the key selected, the key is spent, bUseRoomKey becomes true and
    /// the door opens; later visits open it with no key. Any other view value does nothing.
    /// </summary>
    public override void ctrlRoomDoor()
    {
        switch(gcGameMng.iPassageViewNum)
        {
            case 1:
                setRoomDoorClose();
            break;
            case 2:
                if( bUseRoomKey ||
                    gcItem.chkTargetItemChoice("RoomKey")
                  )
                {
                    if(!bUseRoomKey)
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
            case 3:
                setRoomDoorOpen();
            break;
        }
    }

    /// <summary>
    /// The meter zoom is always added. The RoomKey pickup is added on top only if the key is
    /// unused, the view is room 4 view 1 with passage 2/2, and the key is not yet got.
    /// </summary>
    public override void ctrlZmInMeter()
    {
        MyClass.addMODT(
                        ref gcGameMng.listObjZm,
                        "ZmMeter",
                        gcGameMng.strPrefabPathCommon+"Common/Zm/R4V1ZmMeter"
                       );

        MyClass.setParrent(ref gcGameMng.listObjZm,
                           ref gcGameMng.goPanel2,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        if( !bUseRoomKey &&
             gcAppMng.iPPPlayingRoomNum == 4 &&
             gcAppMng.iPPPlayingViewNum == 1 &&
             gcGameMng.iPassageRoomNum == 2  &&
             gcGameMng.iPassageViewNum == 2 &&
             gcItem.chkTargetItemGet("RoomKey") == false
          )
        {
            MyClass.addMODT(
                            ref gcGameMng.listObjZm,
                            "ZmRoomKey",
                            gcGameMng.strPrefabPathCommon+"Stg3/Zm/Stg3ZmRoomKey"
                           );

            MyClass.setParrent(ref gcGameMng.listObjZm,
                               ref gcGameMng.goPanel2,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel,new string[]{"RoomKey"});
        }
    }

    /// <summary>
    /// The groove zoom is always added. The ColorBall pickup appears in room 2 view 2 until it is
    /// got.
    /// </summary>
    public override void ctrlZmInGroove()
    {
        MyClass.addMODT(
                        ref gcGameMng.listObjZm,
                        "ZmGroove",
                        gcGameMng.strPrefabPathCommon+"Common/Zm/ZmGroove"
                       );

        MyClass.setParrent(ref gcGameMng.listObjZm,
                           ref gcGameMng.goPanel2,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        if(gcAppMng.iPPPlayingRoomNum == 2 &&
           gcAppMng.iPPPlayingViewNum == 2 &&
           gcItem.chkTargetItemGet("ColorBall") == false
          )
        {
            MyClass.addMODT(
                            ref gcGameMng.listObjZm,
                            "ZmColorBall",
                            gcGameMng.strPrefabPathCommon+"Stg3/Zm/Stg3ZmColorBall"
                           );

            MyClass.setParrent(ref gcGameMng.listObjZm,
                               ref gcGameMng.goPanel2,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel,new string[]{"ColorBall"});
        }
    }

    /// <summary>
    /// Adds the fire hydrant zoom, with a separate entry for its Door child that keeps the child's
    /// BoxCollider, UISprite and TweenPosition.
    /// </summary>
    public override void ctrlZmInFireHydrant()
    {
        MyClass.addMODT(
                        ref gcGameMng.listObjZm,
                        "ZmFireHydrant",
                        gcGameMng.strPrefabPathCommon+"Common/Zm/R3V1ZmFireHydrant"
                       );

        MyClass.setParrent(ref gcGameMng.listObjZm,
                           ref gcGameMng.goPanel2,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );

        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmFireHydrant");
        gcGameMng.listObjZm.Add(new MyObjDataType());
        S_MODT = MyClass.getListLast(ref gcGameMng.listObjZm);
        S_MODT.strObjName = "ZmFireHydrantDoor";
        S_MODT.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Door").gameObject;
        S_MODT.bcObj = S_MODT.goObj.GetComponent<BoxCollider>();
        S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite>();
        S_MODT.twpObj = S_MODT.goObj.GetComponent<TweenPosition>();
        gcGameMng.listObjZm[gcGameMng.listObjZm.Count-1] = S_MODT;

        // The spanner pickup is offered only while iSpannerState is 0.
        if(iSpannerState == 0)
        {
            MyClass.addMODT(
                            ref gcGameMng.listObjZm,
                            "ZmSpanner",
                            gcGameMng.strPrefabPathCommon+"Stg3/Zm/Stg3ZmSpanner",
                            true
                           );

            MyClass.setParrent(ref gcGameMng.listObjZm,
                               ref gcGameMng.goPanel2,
                               new Vector3(1, 1, 1),
                               new Vector3(0, 0, 0)
                              );

            MyClass.setBm(ref gcGameMng.listObjZm, "getItem", EnBtnTarget.MainPanel,new string[]{"Spanner"});
        }
    }

    /// <summary>
    /// Completes a pickup into inventory slot iItemNo, where strArrArg[0] is the item name. Each
    /// case names the slot and puts its icon on goPanel6 at the slot position, with ctrlIIChoice
    /// and the slot number on tap. It shows the zoom view on goPanel3 and starts a talk that ends
    /// in ctrlMyTalkEndZmItem with the slot number. Finally it destroys the scene pickup and
    /// removes its entry. An unknown name does nothing.
    /// </summary>
    public override void getItemExtends(int iItemNo, string[] strArrArg)
    {
        switch (strArrArg[0])
        {
            case "RoomKey":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "RoomKey";
                
                //getItem

                gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"ItemIcon/IIRoomKey");
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                   ref gcGameMng.goPanel6,
                                   new Vector3(1, 1, 1),
                                   gcItem.SArr_IIDataType[iItemNo].v3IIPos
                                  );
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel ,new string[]{iItemNo.ToString()});

                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Common/ZmItem/ZmItemRoomKey");
                MyClass.setParrent(ref gcAppMng.goTmp,
                                   ref gcGameMng.goPanel3,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );
                gcAppMng.goTmp = null;
                ctrlMyTalkStart(new string[]{"3","ctrlMyTalkEndZmItem",iItemNo.ToString()});

                // RoomKey, ColorBall and Spanner pickups live in listObjZm, Magazine in listObj10
                // and Hammer in listObj12. Each case removes from the matching list.
                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmRoomKey");
                Destroy(gcGameMng.listObjZm[iElementNum].goObj);
                gcGameMng.listObjZm.RemoveAt(iElementNum);

            break;
            case "ColorBall":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "ColorBall";
                
                //getItem

                gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"ItemIcon/IIColorBall");
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                   ref gcGameMng.goPanel6,
                                   new Vector3(1, 1, 1),
                                   gcItem.SArr_IIDataType[iItemNo].v3IIPos
                                  );
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel ,new string[]{iItemNo.ToString()});

                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemColorBall");
                MyClass.setParrent(ref gcAppMng.goTmp,
                                   ref gcGameMng.goPanel3,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );
                gcAppMng.goTmp = null;
                ctrlMyTalkStart(new string[]{"16","ctrlMyTalkEndZmItem",iItemNo.ToString()});

                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmColorBall");
                Destroy(gcGameMng.listObjZm[iElementNum].goObj);
                gcGameMng.listObjZm.RemoveAt(iElementNum);

            break;
            case "Magazine":
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Magazine";
                
                //getItem

                gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"ItemIcon/IIMagazine");
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                   ref gcGameMng.goPanel6,
                                   new Vector3(1, 1, 1),
                                   gcItem.SArr_IIDataType[iItemNo].v3IIPos
                                  );
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel ,new string[]{iItemNo.ToString()});

                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemMagazine");
                MyClass.setParrent(ref gcAppMng.goTmp,
                                   ref gcGameMng.goPanel3,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );
                gcAppMng.goTmp = null;
                
                ctrlMyTalkStart(new string[]{"17","ctrlMyTalkEndZmItem",iItemNo.ToString()});

                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "Magazine");
                Destroy(gcGameMng.listObj10[iElementNum].goObj);
                gcGameMng.listObj10.RemoveAt(iElementNum);

            break;
            case "Hammer":
                // iHammerState becomes 1 first, so ctrlChgViewExtend stops rebuilding the floor
                // hammer.
                iHammerState = 1;
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Hammer";
                
                //getItem

                gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"ItemIcon/IIHammer");
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                   ref gcGameMng.goPanel6,
                                   new Vector3(1, 1, 1),
                                   gcItem.SArr_IIDataType[iItemNo].v3IIPos
                                  );
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel ,new string[]{iItemNo.ToString()});

                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemHammer");
                MyClass.setParrent(ref gcAppMng.goTmp,
                                   ref gcGameMng.goPanel3,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );
                gcAppMng.goTmp = null;
                
                ctrlMyTalkStart(new string[]{"14","ctrlMyTalkEndZmItem",iItemNo.ToString()});

                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj12, "Hammer");
                Destroy(gcGameMng.listObj12[iElementNum].goObj);
                gcGameMng.listObj12.RemoveAt(iElementNum);

            break;
            case "Spanner":
                // With iSpannerState at 1, the hydrant zoom stops offering the spanner, because it
                // only checks for 0.
                iSpannerState = 1;
                gcItem.SArr_IIDataType[iItemNo].strItemName = "Spanner";
                
                //getItem

                gcItem.SArr_IIDataType[iItemNo].goIIObj = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"ItemIcon/IISpanner");
                MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj,
                                   ref gcGameMng.goPanel6,
                                   new Vector3(1, 1, 1),
                                   gcItem.SArr_IIDataType[iItemNo].v3IIPos
                                  );
                MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel ,new string[]{iItemNo.ToString()});

                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemSpanner");
                MyClass.setParrent(ref gcAppMng.goTmp,
                                   ref gcGameMng.goPanel3,
                                   new Vector3(1, 1, 1),
                                   new Vector3(0, 0, 0)
                                  );
                gcAppMng.goTmp = null;
                
                ctrlMyTalkStart(new string[]{"13","ctrlMyTalkEndZmItem",iItemNo.ToString()});

                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmSpanner");
                Destroy(gcGameMng.listObjZm[iElementNum].goObj);
                gcGameMng.listObjZm.RemoveAt(iElementNum);

            break;
        }
    }

    /// <summary>
    /// Shows a held item again. strArrArg[0] is parsed as the slot index, and the slot's item name
    /// picks the talk and zoom view. The talk numbers match those in getItemExtends, but no slot
    /// number is passed.
    /// </summary>
    public override void setItemChoiceZm(string[] strArrArg)
    {
        int iItemNo = int.Parse(strArrArg[0]);

        switch(gcItem.SArr_IIDataType[iItemNo].strItemName)
        {
            case "RoomKey":
                ctrlMyTalkStart(new string[]{"3","ctrlMyTalkEndZmItem"});
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Common/ZmItem/ZmItemRoomKey");
            break;
            case "ColorBall":
                ctrlMyTalkStart(new string[]{"16","ctrlMyTalkEndZmItem"});
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemColorBall");
            break;
            case "Magazine":
                ctrlMyTalkStart(new string[]{"17","ctrlMyTalkEndZmItem"});
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemMagazine");
            break;
            case "Hammer":
                ctrlMyTalkStart(new string[]{"14","ctrlMyTalkEndZmItem"});
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemHammer");
            break;
            case "Spanner":
                ctrlMyTalkStart(new string[]{"13","ctrlMyTalkEndZmItem"});
                gcAppMng.goTmp = MyClass.setInstantiate(gcGameMng.strPrefabPathCommon+"Stg3/ZmItem/ZmItemSpanner");
            break;
        }

        // All cases share the same parenting under goPanel3 and then clear goTmp.
        MyClass.setParrent(ref gcAppMng.goTmp,
                           ref gcGameMng.goPanel3,
                           new Vector3(1, 1, 1),
                           new Vector3(0, 0, 0)
                          );
        gcAppMng.goTmp = null;
    }

    /// <summary>
    /// Every tap plays Crack. Taps 1 to 5 are counted: 3 swaps in the crack2 sprite, and 5 plays
    /// Kabe, sets the stg02_bg7_3_born sprite and shows the Crack child. From the sixth tap on,
    /// only talk 10 shows. The second test is the exact complement of the first.
    /// </summary>
    public void ctrlWallCrack()
    {
        GameSE.instance.PlaySE("Crack");
        if(iWallTapNum < 5)
        {
            iWallTapNum++;
            if(iWallTapNum == 3)
            {
                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "WallCrack");
                gcGameMng.listObj10[iElementNum].uisObj.spriteName = "stg02_bg7_3_crack2";
            }
            else if(iWallTapNum == 5)
            {
                GameSE.instance.PlaySE("Kabe");

                iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "WallCrack");
                gcGameMng.listObj10[iElementNum].uisObj.spriteName = "stg02_bg7_3_born";

                gcAppMng.goTmp = gcGameMng.listObj10[iElementNum].goObj.transform.FindChild("Crack").gameObject;
                gcAppMng.goTmp.SetActive(true);
                gcAppMng.goTmp = null;

                // Same memory card rule as the rebuild in ctrlChgViewExtend.
                if(gcAppMng.iPPNormalEnd == 1 && 
                   gcAppMng.strArrGalleryState[1] == "0"
                  )
                {
                    gcAppMng.goTmp = gcGameMng.listObj10[iElementNum].goObj.transform.FindChild("MemoryCard").gameObject;
                    gcAppMng.goTmp.SetActive(true);
                    MyClass.setBm(ref gcAppMng.goTmp, "getMemoryCard", EnBtnTarget.MainPanel, new string[]{"2"});
                    gcAppMng.goTmp = null;
                }
            }
        }
        else if(5 <= iWallTapNum)
        { 
            ctrlMyTalkStart(new string[]{"10"});
            gcView.setNonActiveFooterBtn();
        }
    }

    /// <summary>
    /// Destroys the wall's MemoryCard child after it is collected. The WallCrack entry itself stays
    /// in listObj10.
    /// </summary>
    public override void getMemoryCardExtends()
    {
        iElementNum = MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "WallCrack");
        gcAppMng.goTmp = gcGameMng.listObj10[iElementNum].goObj.transform.FindChild("MemoryCard").gameObject;
        Debug.Log (gcAppMng.goTmp);
        Destroy(gcAppMng.goTmp);
        gcAppMng.goTmp = null;
    }

    /// <summary>
    /// Adds nothing. Because it overrides without a base call, the StgBase body does not run for
    /// this stage.
    /// </summary>
    public override void setCommonObjExtendBathroomWater()
    {
    }

    /// <summary>
    /// Delegates everything to memReleaseStgBase; this stage adds no cleanup of its own.
    /// </summary>
    public void memRelease()
    {
        memReleaseStgBase();
    }
}
