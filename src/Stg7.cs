/*
 * Runs a timed chase on top of StgBase. Finishing character talk 1 arms the Kiza attack. Update
 * then counts a timer that plays footsteps and calls setKizaAtk, and the talk-end overrides use
 * iMyTalkExtend to choose a retry, a game over or the after-death state. Hiding replaces that
 * countdown with a second timer that steps iKizaTalkState and sets bKizaDead after fHideWaitTime.
 * The stair door, the body and the cut-in all depend on that flag. View changes spawn pickups and
 * buttons into the gcGameMng object lists, and later handlers edit those entries by name lookup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Stg7スクリプト.
/// </summary>
public class Stg7 : StgBase {

    //キザ系
    bool    bAtack;                 //キザの銃が向けられてるかどうか
    /// <summary>
    /// Stair door progress: 0 is locked, 1 shows the unlocked sprites, 2 is open with the
    /// stair-move object. ctrlStairDoor advances it one step per press, but only after bKizaDead is
    /// set. setCommonObjExtendStairDoor redraws the sprites from this value when the door view is
    /// rebuilt.
    /// </summary>
    int     iStairDoorState;        //非常階段のドアのくっきゅ
    /// <summary>
    /// Set only in Update, once the hide timer passes fHideWaitTime. When true it stops both Update
    /// timers, lets the stair door move and makes room 6 view 1 show the body. It also makes
    /// ctrlHideOut restore the footer instead of attacking.
    /// </summary>
    bool    bKizaDead;              //キザが死亡してるかどうかのフラフ
    /// <summary>
    /// Limits the death cut-in to the first visit of the body view; later visits only spawn the
    /// body.
    /// </summary>
    bool    bLookDead;              //死体を調べたかどうか

    //会話系
    int     iTalkState;             //銃を向けられた会話で使用

    //キザ攻撃
    public GameObject goKizaAtk;    //キザの狙いが迫ってくるGO
    /// <summary>
    /// Selects the ctrlMyTalkEndExtends branch. At 0, the end of talk 39 changes the view, starts
    /// the countdown and moves to 1. At 1, each later talk end removes the attacker and restarts
    /// the countdown. 2 ends the game. 3, set after death talk 42, moves to 4, which no branch
    /// handles.
    /// </summary>
    int     iMyTalkExtend;          //会話拡張用
    /// <summary>
    /// Counts timed (scaled) attacks in scKizaAtk case 0. The first gives talk 40 and another
    /// countdown; the second gives talk 41 and the game over.
    /// </summary>
    int     iDmgNum;                //ダメージ回数

    //同じ部屋に隠れる系
    bool    bHide;                  //隠れてるかどうか
    /// <summary>
    /// With these defaults the countdown plays footsteps once between 2 s and 3 s, then attacks on
    /// the first frame after 3 s (fWaitTime + fAshiotoTime).
    /// </summary>
    float   fWaitTime = 2f;         //キザが気づくまでの時間
    float   fAshiotoTime = 1f;      //足音の時間
    /// <summary>
    /// Staying hidden longer than this many seconds (10) sets bKizaDead.
    /// </summary>
    float   fHideWaitTime = 10f;    //隠れ過ぎの時間
    /// <summary>
    /// True while the countdown should run. initKizaAtk clears it, and ctrlMyTalkEndExtends or
    /// ctrlChgViewExtend set it again. Because initKizaAtk also zeroes fAtackTimer, re-arming
    /// restarts the timer from zero.
    /// </summary>
    bool    bAtackTime;             //攻撃対象になってるかどうか
    bool    bNowAshioto;            //足音中かどうか
    /// <summary>
    /// Freezes the countdown once the attack fires; only initKizaAtk clears it.
    /// </summary>
    bool    bNowAtack;              //攻撃中かどうか
    float   fAtackTimer;            //攻撃中かどうかのタイマ
    float   fHideTimer;             //隠れ系のタイマ
    /// <summary>
    /// Hide sequence step, from 0 to 6, advanced by Update at 1, 2, 4, 5, 7 and 9 s of fHideTimer.
    /// Odd steps leave a character talk open, which ctrlHideOut ends.
    /// </summary>
    int     iKizaTalkState;         //キザの会話状態

    //MODT
    int         iElementNum;        //リスト要素番号
    /// <summary>
    /// Scratch entry filled in setCommonObjExtendStairDoor and then stored at the list's last
    /// index.
    /// </summary>
    MyObjDataType    S_MODT;        //汎用データ構造体

    //dic
    static System.Collections.Generic.Dictionary<string, int> dg;
    static System.Collections.Generic.Dictionary<string, int> dh;

    //UPDATE
    void Update() {

        //非常階段くっきゅ
        if (!bKizaDead && !bHide && bAtackTime && !bNowAtack) {

            // The countdown runs only while armed, not hidden, not already attacking and with Kiza
            // alive.
            fAtackTimer += Time.deltaTime;
            // Example with defaults: at fAtackTimer 2.4 footsteps start, and bNowAshioto stops
            // them from restarting. At exactly 3.0 neither branch fires because both bounds are
            // strict, so the attack waits for the next frame past 3. A frame long enough to jump
            // from below 2 to above 3 skips the footsteps.
            if (!bNowAshioto && fWaitTime <= fAtackTimer && fAtackTimer < fWaitTime + fAshiotoTime) {

                bNowAshioto = true;
                GameSE.instance.PlaySE("Ashioto");

            } else if (!bNowAtack && fWaitTime + fAshiotoTime < fAtackTimer) {

                // Setting bNowAtack first makes the outer check false on later frames, so the
                // countdown freezes until initKizaAtk. setKizaAtk with its default 0 is the scaled
                // attack that iDmgNum counts.
                bNowAtack = true;
                setKizaAtk();

            }

        }

        //隠れ系
        if (bHide && !bKizaDead) {

            // The chain below tests states from highest to lowest, and each branch needs one exact
            // state. So at most one step happens per frame, even if fHideTimer has passed several
            // thresholds.
            fHideTimer += Time.deltaTime;
            if (iKizaTalkState == 5 && 9f < fHideTimer) {

                iKizaTalkState = 6;

                GameSE.instance.StopSE("Ashioto");

                ctrlCharaTalkEndOnly();
                gcView.setNonActiveFooterBtn();

            } else if (iKizaTalkState == 4 && 7f < fHideTimer) {

                iKizaTalkState = 5;

                // Stops the footsteps started by the 2→3 step before the next talk opens.
                GameSE.instance.StopSE("Ashioto");

                gcView.setNonActiveFooterBtn();
                ctrlCharaTalkOnlyStart(new string[] { "8" });

            } else if (iKizaTalkState == 3 && 5f < fHideTimer) {

                iKizaTalkState = 4;

                ctrlCharaTalkEndOnly();
                gcView.setNonActiveFooterBtn();

            } else if (iKizaTalkState == 2 && 4f < fHideTimer) {

                iKizaTalkState = 3;

                GameSE.instance.PlaySE("Ashioto");

                gcView.setNonActiveFooterBtn();
                ctrlCharaTalkOnlyStart(new string[] { "9" });

            } else if (iKizaTalkState == 1 && 2f < fHideTimer) {

                iKizaTalkState = 2;

                ctrlCharaTalkEndOnly();
                gcView.setNonActiveFooterBtn();

            } else if (iKizaTalkState == 0 && 1f < fHideTimer) {

                // First step: past 1 s, state 0→1 opens talk "8". Then, for example: at 2.1 s it
                // closes (→2); at 4.1 s footsteps play and "9" opens (→3); at 5.1 s it closes
                // (→4); at 7.1 s footsteps stop and "8" opens (→5); at 9.1 s it closes (→6).
                iKizaTalkState = 1;

                gcView.setNonActiveFooterBtn();
                ctrlCharaTalkOnlyStart(new string[] { "8" });

            }

            // After 10 s hidden, Kiza dies. bKizaDead then makes the enclosing check false, so no
            // further hide steps run.
            if (!bKizaDead && fHideWaitTime < fHideTimer) {

                bKizaDead = true;
                ctrlKizaDead();

            }

        }

    }

    /// <summary>
    /// 非常階段くっきゅ
    /// </summary>
    public void initKizaAtk() {

        // Resets the countdown and clears bAtackTime, so Update stops counting until a caller arms
        // it again. Also silences footsteps from either the countdown or the hide sequence.
        GameSE.instance.StopSE("Ashioto");
        bNowAshioto = false;
        bAtackTime = false;
        bNowAtack = false;
        fAtackTimer = 0f;

    }


    /// <summary>
    /// キャラ会話終了後処理.
    /// </summary>
    /// <param name="iTalkNo">会話番号.</param>
    public override void setStandFlg(int iTalkNo) {

        // Talk 1 arms the chase. iTalkState 1 tells setCharaTalkEndExtends to start the opening
        // attack when the talk ends.
        if (iTalkNo == 1) {

            bAtack = true;
            iTalkState = 1;
            
        }

    }


    /// <summary>
    /// setCharaTalkEndExtends セットキャラレトークエンドエクステンツ
    /// \n
    /// キャラ会話終了後の拡張
    /// </summary>
    public override void setCharaTalkEndExtends() {

        // Runs once after talk 1, because clearing iTalkState prevents a repeat. The attacker is
        // spawned here, and setKizaAtk(999) matches no spawn case. So this is the attacker that
        // scKizaAtk case 999 destroys before my-talk 39, whose end then reaches
        // ctrlMyTalkEndExtends with iMyTalkExtend 0.
        if (bAtack && iTalkState == 1) {

            GameSE.instance.PlaySE("Koe");
            goKizaAtk = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Atacker");
            MySystem.MyClass.setParrent(ref goKizaAtk, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            chgBgm("kizabgm");
            setKizaAtk(999);
            iTalkState = 0;

        }

    }

    /// <summary>
    /// 狙われてる演出
    /// </summary>
    public void setKizaAtk(int iEndState = 0) {

        // 0 spawns the scaled attacker (timed attack) and 1 the plain one (leaving the hiding
        // place). Any other value spawns nothing but still runs the shared steps below.
        switch (iEndState) {
            case 0: GameSE.instance.PlaySE("Koe");
                goKizaAtk = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7AtackerScale");
                MySystem.MyClass.setParrent(ref goKizaAtk, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                break;
            case 1: GameSE.instance.PlaySE("Koe");
                goKizaAtk = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Atacker");
                MySystem.MyClass.setParrent(ref goKizaAtk, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                break;
        }
        // goAllNone stays active for the 1.5 s wait, and scKizaAtk switches it off when it
        // resumes. The footer buttons are also hidden here.
        gcGameMng.goAllNone.SetActive(true);
        gcView.setNonActiveFooterBtn();
        setBloodEffect(ref gcGameMng.goPanel1, true);
        // The string form of StartCoroutine passes iEndState as the routine's single argument.
        StartCoroutine("scKizaAtk", iEndState);

    }

    /// <summary>
    /// キザアタコルー
    /// </summary>
    /// <returns>The kiza atk.</returns>
    IEnumerator scKizaAtk(int iEndState) {

        yield return new WaitForSeconds(1.5f);

        gcGameMng.goAllNone.SetActive(false);

        switch (iEndState) {

            // Example: the first timed attack makes iDmgNum 1, shows talk 40 and resets the
            // countdown, which ctrlMyTalkEndExtends (state 1) rearms. The second makes it 2 and
            // shows talk 41 with iMyTalkExtend 2, so the end of that talk starts the game over.
            case 0: iDmgNum++;
                    if (iDmgNum < 2) {
                        ctrlMyTalkStart(new string[] { "40" });
                        initKizaAtk();
                    } else {
                        ctrlMyTalkStart(new string[] { "41" });
                        iMyTalkExtend = 2;
                    }
                    break;

            // Being caught after leaving the hiding place ends the game at once, without counting
            // damage.
            case 1: ctrlMyTalkStart(new string[] { "41" });
                    iMyTalkExtend = 2;
                    break;

            // Opening attack: the attacker from setCharaTalkEndExtends is removed before talk 39,
            // and unused assets are then unloaded.
            case 999: Destroy(goKizaAtk);
                      goKizaAtk = null;
                      ctrlMyTalkStart(new string[] { "39" });
                      UnityEngine.Resources.UnloadUnusedAssets();
                      break;

        }

    }

    /// <summary>
    /// キザ死亡
    /// </summary>
    public void ctrlKizaDead() {

        // Reached from Update while hidden. Talk "10" stays on screen during the first wait of
        // scKizaDead.
        gcGameMng.goAllNone.SetActive(true);
        gcView.setNonActiveFooterBtn();
        ctrlCharaTalkOnlyStart(new string[] { "10" });
        StartCoroutine("scKizaDead");

    }

    /// <summary>
    /// キザ死亡ｺﾙ
    /// </summary>
    /// <returns></returns>
    IEnumerator scKizaDead() {

        // Timeline: after 1.5 s, the Zan sound plays, the talk closes and bgm02 starts. 2 s later,
        // my-talk 42 opens with iMyTalkExtend 3, which ctrlMyTalkEndExtends turns into 4 when it
        // ends.
        yield return new WaitForSeconds(1.5f);

        GameSE.instance.PlaySE("Zan");
        ctrlCharaTalkEndOnly();
        gcView.setNonActiveFooterBtn();
        chgBgm("bgm02");

        yield return new WaitForSeconds(2f);

        gcGameMng.goAllNone.SetActive(false);
        iMyTalkExtend = 3;
        ctrlMyTalkStart(new string[] { "42" });
        gcView.setNonActiveFooterBtn();

    }

    /// <summary>
    /// ctrlMyTalkEndExtends コントロールマイトークエンドエクステンツ
    /// \n
    /// 自分の会話終了後の拡張
    /// </summary>
    public override void ctrlMyTalkEndExtends() {

        // Dispatches on iMyTalkExtend; the first two branches also require bAtack. Both rearm the
        // countdown, since bAtackTime was cleared by initKizaAtk or never set.
        if (bAtack && iMyTalkExtend == 0) {

            iMyTalkExtend = 1;
            // Moves to view 2-1 after the opening attack and sets iMyTalkExtend to 1 for every
            // later attack talk.
            ctrlChgView(new string[] { "2", "1" });
            destroyBlood();
            bAtackTime = true;

        } else if (bAtack && iMyTalkExtend == 1) {

            // After talk 40: removes the scaled attacker and its blood effect, then rearms the
            // countdown from zero.
            Destroy(goKizaAtk);
            goKizaAtk = null;
            destroyBlood();
            bAtackTime = true;

        } else if (iMyTalkExtend == 2) {

            //ゲームオーバー
            goGameClearFade = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
            // Game over after talk 41. A fade prefab is parented to goPanel8, its TweenAlpha is
            // enabled and the ad icon is shown. scBadEnd then finishes the screen.
            twaGameClearFade = goGameClearFade.GetComponent<TweenAlpha>();
            MySystem.MyClass.setParrent(ref goGameClearFade, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            twaGameClearFade.enabled = true;
            gcAdsMng.setImIconView(true);
            StartCoroutine("scBadEnd");

        } else if (iMyTalkExtend == 3) {

            // Reached after death talk 42. State 4 matches no branch, so later my-talk ends do
            // nothing here.
            iMyTalkExtend = 4;
            gcView.setNonActiveFooterBtn();

        }

    }

    /// <summary>
    /// バッドエンドコルー
    /// </summary>
    /// <returns></returns>
    IEnumerator scBadEnd() {

        // Waits 1.1 s, then switches BGM, destroys objects tagged DestroySceneChange and unloads
        // unused assets. Finally it puts the GameOver prefab on goPanel8.
        yield return new WaitForSeconds(1.1f);

        chgBgm("gameover");
        MySystem.MyClass.setDestroyTargetTag("DestroySceneChange");
        UnityEngine.Resources.UnloadUnusedAssets();

        goGameClear = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameOver");
        MySystem.MyClass.setParrent(ref goGameClear, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        gcGameMng.goAllNone.SetActive(false);

    }

    /// <summary>
    /// ctrlChgViewExtend コントロールチェンジ表示エクステンツ
    /// \n
    /// 画面が変わったときの拡張
    /// </summary>
    public override void ctrlChgViewExtend() {

        //キザ攻撃中に他のView表示したときは ここに入る
        if (bAtackTime) {

            // initKizaAtk clears bAtackTime, so it is set again here. As a result, changing view
            // mid-countdown stops the footsteps and restarts the timer from zero instead of ending
            // the chase.
            initKizaAtk();
            bAtackTime = true;

        }

        // Branches select on room and view, and for room 5 also on iPassageViewNum. The empty ones
        // spawn nothing for those views.
        if (gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 2) {

        } else if (gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 3) {

        } else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 2 && gcGameMng.iPassageViewNum == 1) {

            //5-6-2→5-7-1 ガム・部屋荒らし

            //ガムコルー
            if (!gcItem.chkTargetItemGet("Gum")) {

                // Gum is spawned only while not yet held. Its button calls getItem with "Gum", and
                // getItemExtends later removes this entry from listObj10, so both must use the
                // same list.
                MySystem.MyClass.addMODT(ref gcGameMng.listObj10, "Gum", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Gum", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj10, "getItem", EnBtnTarget.MainPanel, new string[] { "Gum" }, false);

            }

            //ゴミ箱
            MySystem.MyClass.addMODT(ref gcGameMng.listObj10, "Trash", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Trash", false, false, false, false, false);
            // The trash is added on every entry to this view, whether or not the gum was taken.
            MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

        } else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 1 && gcGameMng.iPassageViewNum == 2) {

            //5-6-1→5-5-2 ブラシ発見

            //ブラシｺﾙｰｰｰｰ
            if (!gcItem.chkTargetItemGet("Brush")) {

                // Same pattern as the gum, but in listObj9, which the Brush case of getItemExtends
                // reads.
                MySystem.MyClass.addMODT(ref gcGameMng.listObj9, "Brush", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Brush", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj9, "getItem", EnBtnTarget.MainPanel, new string[] { "Brush" }, false);

            }

        } else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 2 && gcGameMng.iPassageViewNum == 2) {

            //5-6-2→5-5-3 ドア開けて部屋に入る

            //狙われてたら隠れるボタン
            if (bAtack) {

                // The hide button appears only after talk 1 has armed the chase, and it calls
                // ctrlHideIn.
                MySystem.MyClass.addMODT(ref gcGameMng.listObj10, "Hide", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7HideBtn", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                MySystem.MyClass.setBm(ref gcGameMng.listObj10, "ctrlHideIn", EnBtnTarget.MainPanel, null, false);

            }

        } else if (gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 4 && gcGameMng.iPassageViewNum == 3) {

        } else if (gcAppMng.iPPPlayingRoomNum == 3 && gcAppMng.iPPPlayingViewNum == 1) {

            //4-6-1 キャラ立ち絵系

            //狙われてなかったらみんなが助けに来る
            if (!bAtack && gcItem.chkTargetItemGet("Gum") && gcItem.chkTargetItemGet("Brush")) {

                // Helpers appear only while bAtack is false and both items are held.
                ctrlStandChara(1, 1, new Vector3(1f, 1f, 1f), new Vector3(-212f, 0f, 0f));

            }


        } else if (gcAppMng.iPPPlayingRoomNum == 6 && gcAppMng.iPPPlayingViewNum == 1) {

            //2-2-1　　キザの死体生成

            if (bKizaDead) {

                // The body is rebuilt on each entry to this view while Kiza is dead.
                MySystem.MyClass.addMODT(ref gcGameMng.listObj13, "Dead", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7Dead", false, false, false, false, false);
                MySystem.MyClass.setParrent(ref gcGameMng.listObj13, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

                //死体情報が公開されてなかったらカットイン
                if (!bLookDead) {

                    // Set before the cut-in starts, so re-entering the view cannot play it again.
                    bLookDead = true;
                    gcView.setNonActiveFooterBtn();
                    setDeadCutIn(gcGameMng.strPrefabPathCommon + "Stg7/Stg7DeadCutIn");

                }

            }

        }

    }

    /// <summary>
    /// ctrlDeadCutInEnd ＃＃
    /// \n
    /// 死体カットイン終了処理
    /// </summary>
    public void ctrlDeadCutInEnd() {

        // Activates goAllNone for the 0.5 s wait in scDead, which then clears it and opens
        // character talk 11.
        gcGameMng.goAllNone.SetActive(true);
        StartCoroutine("scDead");

    }


    /// <summary>
    /// スクリプトコルー
    /// </summary>
    /// <returns>死体検証</returns>
    IEnumerator scDead() {

        yield return new WaitForSeconds(0.5f);

        gcGameMng.goAllNone.SetActive(false);
        gcView.setNonActiveFooterBtn();
        ctrlCharaTalkStart(new string[] { "11" });

    }

    /// <summary>
    /// ctrlRoomDoor コントロールルームドア
    /// \n
    /// 部屋のドア用
    /// </summary>
    public override void ctrlRoomDoor() {

        // Passages 1 and 2 open the door and 3 closes it; any other value does nothing.
        switch (gcGameMng.iPassageViewNum) {

            case 1: setRoomDoorOpen(); break;
            case 2: setRoomDoorOpen(); break;
            case 3: setRoomDoorClose(); break;

        }

    }

    /// <summary>
    /// ctrlHideIn コントロールヒデイン
    /// \n
    /// 隠れに入る
    /// </summary>
    public void ctrlHideIn() {

        // Hides goPanel6, where item icons are parented, while the player is hidden.
        gcGameMng.goPanel6.SetActive(false);
        gcView.setNonActiveFooterBtn();

        GameSE.instance.PlaySE("ChestClose");
        bHide = true;
        // Stops the footsteps and the countdown. With bHide true, Update runs the hide sequence
        // instead.
        initKizaAtk();

        // Adds a black overlay whose button calls ctrlHideOut. ctrlHideOut finds it by the name
        // HideView.
        MySystem.MyClass.addMODT(ref gcGameMng.listObj10, "HideView", gcGameMng.strPrefabPathCommon + "Stg7/View/Stg7BlackView", false, false, false, false, false);
        MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        MySystem.MyClass.setBm(ref gcGameMng.listObj10, "ctrlHideOut", EnBtnTarget.MainPanel, null, false);

    }

    /// <summary>
    /// ctrlHideOut コントロールヒデアウト
    /// \n
    /// 隠れから出る
    /// </summary>
    public void ctrlHideOut() {

        gcGameMng.goPanel6.SetActive(true);

        bHide = false;
        GameSE.instance.PlaySE("CHEST");
        // Looks up the overlay by name, because its index depends on what else listObj10 holds.
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "HideView");
        Destroy(gcGameMng.listObj10[iElementNum].goObj);
        gcGameMng.listObj10.RemoveAt(iElementNum);

        // Steps 1, 3 and 5 leave a talk open ("8", "9", "8"), so it is closed before leaving.
        if (iKizaTalkState == 5 || iKizaTalkState == 3 || iKizaTalkState == 1) {
            ctrlCharaTalkEndOnly();
        }

        // Leaving while Kiza is alive triggers setKizaAtk(1), which leads to talk 41 and the game
        // over. After the death, the footer returns instead.
        if (!bKizaDead) {
            setKizaAtk(1);
        } else {
            gcView.setFooterBtn();
        }

    }

    /// <summary>
    /// setCommonObjExtendStairDoor set common object extend stair door
    /// \n
    /// 非常階段ドア用
    /// </summary>
    public override void setCommonObjExtendStairDoor() {

        // Builds the stair door from one prefab and registers its BarLock child as a separate list
        // entry. The KeyLock child is registered only to be destroyed.
        MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "StairDoorLock", gcGameMng.strPrefabPathCommon + "Common/View/R2StairDoorLock", false, false, true, true, false);
        MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        MySystem.MyClass.setBm(ref gcGameMng.listObj3, "ctrlStairDoor", EnBtnTarget.MainPanel, null, false);

        //MODT追加
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");

        // StairDoorLock's index is taken before the append; appending at the end leaves it valid.
        gcGameMng.listObj3.Add(new MyObjDataType());
        S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "KeyLock";
        S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("KeyLock").gameObject;
        gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

        //KeyLockは削除
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "KeyLock");
        // Removing KeyLock shifts later entries, so StairDoorLock is looked up again below.
        Destroy(gcGameMng.listObj3[iElementNum].goObj);
        gcGameMng.listObj3.RemoveAt(iElementNum);

        //MODT追加
        gcGameMng.listObj3.Add(new MyObjDataType());

        //BarLock関係
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
        S_MODT = MySystem.MyClass.getListLast(ref gcGameMng.listObj3);
        S_MODT.strObjName = "BarLock";
        S_MODT.goObj = gcGameMng.listObj3[iElementNum].goObj.transform.FindChild("BarLock").gameObject;
        S_MODT.uisObj = S_MODT.goObj.GetComponent<UISprite>();
        gcGameMng.listObj3[gcGameMng.listObj3.Count - 1] = S_MODT;

        // Restores the saved state's look when the view is rebuilt. 1 shows the unlocked sprites;
        // 2 also shows the open door and the stair-move object; 0 keeps the prefab's sprites.
        switch (iStairDoorState) {

            case 1: iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                    iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";
                    break;

            case 2: iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                    iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                    gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

                    //階段降りる演出G
                    MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "R2V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R2V3StairMove", false, false, false, false, false);
                    MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                    break;

        }

    }

    /// <summary>
    /// ctrlStairDoor コントロールステアドア
    /// \n
    /// 非常階段ドア処理
    /// </summary>
    public override void ctrlStairDoor() {

        // Example: after Kiza dies, the first press unlocks (0→1), and the second opens the door
        // and adds the stair move (1→2). Any later press calls ctrlChgView with 6, 1. Before the
        // death, each press only shows my-talk 38.
        if (bKizaDead) {

            switch (iStairDoorState) {

                case 0: iStairDoorState++;

                        GameSE.instance.PlaySE("SDUnlock2");

                        //BarLock
                        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "BarLock");
                        gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_lock2";

                        //StairDoor
                        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                        gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door2";

                        break;


                case 1: GameSE.instance.PlaySE("SDOpen");

                        iStairDoorState++;

                        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj3, "StairDoorLock");
                        gcGameMng.listObj3[iElementNum].uisObj.spriteName = "stg00_bg3_2_door3";

                        //階段降りる演出G
                        MySystem.MyClass.addMODT(ref gcGameMng.listObj3, "R2V3StairMove", gcGameMng.strPrefabPathCommon + "Common/View/R2V3StairMove", false, false, false, false, false);
                        MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

                        break;

                default: ctrlChgView(new string[] { "6", "1" });
                        break;

            }

        } else {

            ctrlMyTalkStart(new string[] { "38" });
            gcView.setNonActiveFooterBtn();

        }

    }

    /// <summary>
    /// ctrlZmInMeter コントロールZm入メーター
    /// \n
    /// マップ画面に入ったときのメーター操作
    /// </summary>
    public override void ctrlZmInMeter() {

        // The meter is added on each entry. The memory card is added only when iPPNormalEnd is 1,
        // the passage is 2 and slot 5 of strArrGalleryState holds "0"; its button calls
        // getMemoryCard with "6".
        MySystem.MyClass.addMODT(ref gcGameMng.listObjZm, "ZmMeter", gcGameMng.strPrefabPathCommon + "Common/Zm/R4V1ZmMeter", false, false, false, false, false);
        MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

        //メモリーカード
        if (gcAppMng.iPPNormalEnd == 1 && gcGameMng.iPassageViewNum == 2 && gcAppMng.strArrGalleryState[5] == "0") {

            MySystem.MyClass.addMODT(ref gcGameMng.listObjZm, "ZmMemoryCard", gcGameMng.strPrefabPathCommon + "Stg7/Zm/Stg7ZmMemoryCard", false, false, false, false, false);
            MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
            MySystem.MyClass.setBm(ref gcGameMng.listObjZm, "getMemoryCard", EnBtnTarget.MainPanel, new string[] { "6" }, false);

        }

    }

    /// <summary>
    /// getMemoryCardExtends getメモリーカードエクステンツ
    /// \n
    /// メモリーカードを取るときの拡張
    /// </summary>
    public override void getMemoryCardExtends() {

        // Removes the card that ctrlZmInMeter spawned, found by name.
        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmMemoryCard");
        Destroy(gcGameMng.listObjZm[iElementNum].goObj);
        gcGameMng.listObjZm.RemoveAt(iElementNum);

    }

    /// <summary>
    /// getItemExtends getアイテムエクステンツ
    /// \n
    /// アイテムを取ったときの拡張
    /// </summary>
    /// <param name="iItemNo">アイテム番号.</param>
    /// <param name="strArrArg">文字列配列の引数.</param>
    public override void getItemExtends(int iItemNo, string[] strArrArg) {

        // strArrArg[0] is the argument set on the pickup button in ctrlChgViewExtend. Each case
        // fills item slot iItemNo and puts its icon on goPanel6 with a button that passes the slot
        // to ctrlIIChoice. It then shows the zoom item on goPanel3 and removes the scene pickup.
        switch (strArrArg[0]) {


            case "Brush": gcItem.SArr_IIDataType[iItemNo].strItemName = "Brush";
                          gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIBrush");
                          MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                          MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() });

                          gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/ZmItem/ZmItemBrush");
                          MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                          // goTmp is only a hand-off for parenting and is cleared right after.
                          gcAppMng.goTmp = null;

                          // The talk receives its end callback and the slot number as extra
                          // arguments.
                          ctrlMyTalkStart(new string[] { "36", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                          iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj9, "Brush");
                          Destroy(gcGameMng.listObj9[iElementNum].goObj);
                          gcGameMng.listObj9.RemoveAt(iElementNum);
                          break;

            case "Gum": gcItem.SArr_IIDataType[iItemNo].strItemName = "Gum";
                        gcItem.SArr_IIDataType[iItemNo].goIIObj = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "ItemIcon/IIGum");
                        MySystem.MyClass.setParrent(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, ref gcGameMng.goPanel6, new Vector3(1f, 1f, 1f), gcItem.SArr_IIDataType[iItemNo].v3IIPos);
                        MySystem.MyClass.setBm(ref gcItem.SArr_IIDataType[iItemNo].goIIObj, "ctrlIIChoice", EnBtnTarget.MainPanel, new string[] { iItemNo.ToString() });

                        gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/ZmItem/ZmItemGum");
                        MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
                        gcAppMng.goTmp = null;

                        ctrlMyTalkStart(new string[] { "37", "ctrlMyTalkEndZmItem", iItemNo.ToString() });

                        // Gum lives in listObj10, unlike Brush in listObj9, matching where
                        // ctrlChgViewExtend added each one.
                        iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObj10, "Gum");
                        Destroy(gcGameMng.listObj10[iElementNum].goObj);
                        gcGameMng.listObj10.RemoveAt(iElementNum);
                        break;

        }

    }

    public override void setItemChoiceZm(string[] strArrArg) {

        // strArrArg[0] is the slot index from the icon button. The item name stored in that slot
        // picks the talk and the zoom prefab.
        switch (gcItem.SArr_IIDataType[int.Parse(strArrArg[0])].strItemName) {

            case "Brush": ctrlMyTalkStart(new string[] { "36", "ctrlMyTalkEndZmItem" });
                          gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/ZmItem/ZmItemBrush");
                          break;

            case "Gum": ctrlMyTalkStart(new string[] { "37", "ctrlMyTalkEndZmItem" });
                        gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Stg7/ZmItem/ZmItemGum");
                        break;

        }

        // Both cases share this parenting step, and goTmp is cleared after it.
        MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        gcAppMng.goTmp = null;

    }

    /// <summary>
    /// memRelease メモリーリリース
    /// \n
    /// メモリ開放
    /// </summary>
    public void memRelease() {

        // All release work is done by the StgBase helper.
        memReleaseStgBase();

    }

}
