/*
 * Stage 1 logic on top of StgBase: it runs the prologue's talk events and then plays the prologue
 * ending. iTalkNo steps from 1 to 4 as the player reaches set room and view pairs, and each step
 * starts one talk and turns off the arrow buttons. The ending runs in order:
 * setPrologueEndingPrepara, then setPrologueEnding1 and its coroutine, which calls
 * setPrologueEnding2, whose coroutine ends on the game-clear display. goFade is created, destroyed
 * and created again between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stg1 : StgBase
{
    /// <summary>
    /// Is 0 until setTitleEndNext sets it to 1. Each value fires only at its own room and view and
    /// then moves on, so every event runs once and in order.
    /// </summary>
    private int		iTalkNo;                            	// 会話段階
    private GameObject	goFade;						// フェード画像
    private GameObject	goPE1;							// 導入部エンディングの画像その１
    private TweenPosition	twpPE1Leg;						// 導入部エンディングその１のLegのTweenPositionスクリプトポインタ
    private TweenPosition	twpPE1Bar;						// 導入部エンディングその１のBarのTweenPositionポインタ
    private GameObject	goPE2;							// 導入部エンディングの画像その２
    /// <summary>
    /// scPrologueEnding2 activates it 24.5 seconds after it starts.
    /// </summary>
    public GameObject	goMail;							// 導入部エンディングのメール画像
    private TweenAlpha	twaMobilebg;					// 導入部エンディングの携帯背景画像
    private TweenPosition	twpText1;						// 導入部エンディングその２のTweenPosition
    private TweenPosition	twpText2;						// 導入部エンディングその２のTweenPosition
        
    // ステージ固有メモリ解放
    public void memRelease()
    {
        // Nulling only drops this script's references. Destroying goPE2 is left to memReleasePE.
        iTalkNo = 0;                                       // 初期化
        goFade = null;									// フェード解放
    	goPE1 = null;										// 解放
        twpPE1Leg = null;									// 解放
        twpPE1Bar = null;									// 解放
    	goPE2 = null;										// 解放
        goMail = null;										// 解放
        twaMobilebg = null;								// 解放
        twpText1 = null;									// 解放
        twpText2 = null;									// 解放

        // StgBaseのメモリを解放する
        memReleaseStgBase();
   }

    // HomeからStg1のTitleメソッドの次に処理を呼ぶメソッドを定義 ※必ず定義
    public override void setTitleEndNext()
    {
        // 導入部イベント発生用
        string[] strChara = new string[1] {"1"};
        // Talk "1" opens the prologue. The arrows are switched off while it plays, and iTalkNo 1
        // arms the first location event.
        ctrlCharaTalkStart(strChara);						// キャラの会話開始
        gcView.setNonActiveFooterBtn();						// 矢印ボタン無効
        iTalkNo = 1;											// 導入部イベント段階進む
    }

    // 移動したその都度に呼ばれるメソッドを定義 ※必ず定義						
    // ここに書かれた処理がViewやRoomの移動した時に呼ばれる						
    public override void ctrlChgViewExtend()
    {
        // Checked on every move. Example: with iTalkNo 1, reaching room 1 view 3 starts talk 8 and
        // sets iTalkNo to 2, so coming back there later does nothing.
        if (iTalkNo == 1 && gcAppMng.iPPPlayingRoomNum == 1 && gcAppMng.iPPPlayingViewNum == 3)
        {
            // 導入部イベント発生　ナレーションガ、タロウが玩具箱を見つけて調べる
            iTalkNo = 2;										// 導入部イベント段階進む
            string[] strChara = new string[1] {"8"};
            ctrlCharaTalkStart(strChara);						// キャラの会話開始
            gcView.setNonActiveFooterBtn();						// 矢印ボタン無効
        }
        else if (iTalkNo == 2 && gcAppMng.iPPPlayingRoomNum == 5 && gcAppMng.iPPPlayingViewNum == 2)
        {
            // 導入部イベント発生　ナレーションガ、タロウが携帯を玄関に落とす
            iTalkNo = 3;										// 導入部イベント段階進む
            string[] strChara = new string[1] {"18"};
            ctrlCharaTalkStart(strChara);						// キャラの会話開始
            gcView.setNonActiveFooterBtn();						// 矢印ボタン無効
        }
        else if (iTalkNo == 3 && gcAppMng.iPPPlayingRoomNum == 3 && gcAppMng.iPPPlayingViewNum == 1)
        {
            // 導入部イベント発生
            iTalkNo = 4;										// 導入部イベント段階進む
            string[] strChara = new string[1] {"33"};
            ctrlCharaTalkStart(strChara);						// キャラの会話開始
            gcView.setNonActiveFooterBtn();						// 矢印ボタン無効
        }
    }
    // キャラトーク独自処理を定義 ※必ず定義
    public override void setCharaTalkExtends()
    {
        // ステージ１のイベントトリガー
        if (gcAppMng.iPPPlayingStgNum == 1 && iCharaTalkNo == 22)
        {
            // Step 22 of the stage 1 talk plays this sound. Step 24 below triggers the white flash
            // instead.
            GameSE.instance.PlaySE("OKYOU");				// SE再生
        }
        // ステージ１のイベントトリガー
        if (gcAppMng.iPPPlayingStgNum == 1 && iCharaTalkNo == 24)
        {
            gcTalk.setTalkWhiteFlash();						// トーク透過演出
        }
    }
    // 部屋のドアをコントロール　ステージ1
    public override void ctrlRoomDoor()
    {
        // Views 1 and 3 close the room door and view 2 opens it. Any other value leaves the door
        // as it is.
        switch (gcGameMng.iPassageViewNum)
        {
        	case 1:
		        // 玩具箱
        		setRoomDoorClose();
        		break;
        	case 2:
		        // タロウの部屋
        		setRoomDoorOpen();               
        		break;
        	case 3:
		        // エレキ部屋
        		setRoomDoorClose();
        		break;
        }
    }
    // ステージ固有の処理を定義
    // シーンチェンジコンポーネントタイミング１で呼ばれる	|| 導入部エンディングタイミング０で呼ばれる
    public void setPrologueEndingPrepara()
    {
        // The fade is parented under goPanel8. goFade keeps it so setPrologueEnding1 can destroy
        // it later.
        goFade = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "PrologueEnding/PEStartFade");
        MySystem.MyClass.setParrent(ref goFade, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        
        // Ending the talk and hiding the arrows and the background clears the screen for the
        // ending. goPanel7 is only deactivated, not destroyed.
        ctrlCharaTalkEnd();										// キャラの会話を強制的に終了する
        ctrlFooterBtn();                                        // 矢印表示を非表示にする
        gcGameMng.goPanel7.SetActive(false);						// 背景を非表示にする
    }
    
    // シーンチェンジコンポーネントタイミング１１で呼ばれるメソッド
    public void setPrologueEnding1()
    {
        // シーンチェンジ後にいらない物を事前に破棄してメモリを確保する
        MySystem.MyClass.setDestroyTargetTag("DestroySceneChange");		// タグで削除する

        // StgBaseのゲームオブジェクト変数にストックしている参照先を破棄する
        gcGameMng.goFooter = null;								// 解放
        // The footer references are nulled after the tag sweep, so gcGameMng keeps no handles to
        // footer objects during the ending.
        gcGameMng.goFCenter = null;							// 解放
        gcGameMng.goFLeft = null;								// 解放
        gcGameMng.goFRight = null;								// 解放
        gcGameMng.bmFCenter = null;							// 解放
        gcGameMng.bmFLeft = null;								// 解放
        gcGameMng.bmFRight = null;							// 解放

        // フェードを排除する
        Destroy(goFade);										// シーンチェンジ前にフェードを破棄する
        goFade = null;											// 破棄する
        // Runs after the Destroy so assets used only by the fade can be freed. The same pattern
        // follows each later Destroy.
        Resources.UnloadUnusedAssets();						// 未使用アセット削除

        // Prefabからクローン生成
        goPE1 = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "PrologueEnding/PE1");
        MySystem.MyClass.setParrent(ref goPE1, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        // TweenPositionスクリプト取得
		gcAppMng.goTmp = goPE1.transform.FindChild("Leg").gameObject;
		// gcAppMng.goTmp is a shared scratch slot: it is set to the child, read for its tween,
		// then nulled before the next use.
		twpPE1Leg = gcAppMng.goTmp.GetComponent<TweenPosition>();
		gcAppMng.goTmp = null;
		gcAppMng.goTmp = goPE1.transform.FindChild("Bar").gameObject;
		twpPE1Bar = gcAppMng.goTmp.GetComponent<TweenPosition>();
		gcAppMng.goTmp = null;
		
        // SE再生
        GameSE.instance.PlaySE("SAKEBI");						// SE再生
        
        // Started by name, so the string must match the coroutine method name exactly.
        StartCoroutine("scPrologueEnding1");
    }
    
    /// <summary>
    /// Timeline from its start: at 1.5 s the Leg tween runs and the Bar tween is switched off. At
    /// 2.0 s blood is applied on goPanel8, and at 3.2 s the fade in and out begins. At 4.3 s the
    /// blood is removed, the PE2 fade is created and setPrologueEnding2 is called.
    /// </summary>
    private IEnumerator scPrologueEnding1()
    {
    	// ソテツを割る
    	yield return new WaitForSeconds(1.5f);					// 1.5秒待機
		twpPE1Leg.enabled = true;								// スクリプト実行
		twpPE1Bar.enabled = false;							// スクリプト実行オフ

		// 血をかける
    	yield return new WaitForSeconds(0.5f);					// 0.5秒待機
        setBloodEffect(ref gcGameMng.goPanel8, false, "Prologue");
        
        // フェードイン・フェードアウトしてシーンチェンジ
    	yield return new WaitForSeconds(1.2f);					// 1.2秒待機
        setFadeInOut();
        
        // シーンチェンジが終わって再生される
    	yield return new WaitForSeconds(1.1f);					// 1.1秒待機
        destroyBlood();											// 血のオブジェクトをメモリから破棄する

    	// シーン２の準備
		goFade = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "PrologueEnding/PE2Fade");
		MySystem.MyClass.setParrent(ref goFade, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
        
        // Direct call: setPrologueEnding2 builds PE2 and then destroys this second goFade.
        setPrologueEnding2();
    }

    // シーンチェンジコンポーネントタイミング２のタイミングで呼ばれる
    public void setPrologueEnding2Prepara()
    {
    	// Only logs. No preparation runs at this timing.
    	Debug.Log("setPrologueEnding2Prepara");
    }
    
    // シーンチェンジコンポーネントタイミング２２のタイミングで呼ばれる
    public void setPrologueEnding2()
    {
        // シーン１の解放処理
    	Destroy(goPE1);											// 解放
    	// The Leg and Bar tweens are children of goPE1, so their references are dropped along with
    	// it.
    	twpPE1Leg = null;											// 解放
    	twpPE1Bar = null;											//解放
        Resources.UnloadUnusedAssets();						// 未使用アセット削除

        // PE2 is built before goFade is destroyed, so the new scene is already in place when the
        // fade goes away.
        goPE2 = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "PrologueEnding/PE2");
        MySystem.MyClass.setParrent(ref goPE2, ref gcGameMng.goPanel8, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		// TweenAlphaスクリプト取得
		gcAppMng.goTmp = goPE2.gameObject.transform.FindChild("MobileBg").gameObject;
		twaMobilebg = gcAppMng.goTmp.GetComponent<TweenAlpha>();
		gcAppMng.goTmp = null;
        // Keeps the GameObject itself rather than a component, because scPrologueEnding2 shows it
        // with SetActive.
        goMail = goPE2.gameObject.transform.FindChild("Mail").gameObject;
        // TweenPositionスクリプト取得
		gcAppMng.goTmp = goPE2.gameObject.transform.FindChild("Text1").gameObject;
		twpText1 = gcAppMng.goTmp.GetComponent<TweenPosition>();
		gcAppMng.goTmp = null;
        gcAppMng.goTmp = goPE2.gameObject.transform.FindChild("Text2").gameObject;
        twpText2 = gcAppMng.goTmp.GetComponent<TweenPosition>();
        gcAppMng.goTmp = null;

        // フェードを排除する
        Destroy(goFade);										// シーンチェンジ前にフェードを破棄する
        goFade = null;											// 破棄する
        Resources.UnloadUnusedAssets();						// 未使用アセット削除

        // Only Text1 starts now. Text2, the phone background and the mail are started later by
        // scPrologueEnding2.
        twpText1.enabled = true;								// スクリプト実行

        StartCoroutine("scPrologueEnding2");
    }

    /// <summary>
    /// Timeline from its start: at 11 s the Text2 tween runs, at 13 s the phone background fade
    /// runs, and at 14 s the MAIL sound plays. At 24.5 s the mail is shown, and at 27.5 s the
    /// game-clear display appears.
    /// </summary>
    private IEnumerator scPrologueEnding2()
    {
    	// 文章１が消えるまで待機
    	yield return new WaitForSeconds(11f);
		twpText2.enabled = true;								// スクリプト実行
        
    	// 文章２が表示されてから待機
    	yield return new WaitForSeconds(2f);
		twaMobilebg.enabled = true;							// スクリプト実行
        
    	// 携帯電話がなる音待機
    	yield return new WaitForSeconds(1f);
		GameSE.instance.PlaySE("MAIL");						// SE再生
        
        // 携帯電話が鳴ってから待機
        yield return new WaitForSeconds(10.5f);
        goMail.SetActive(true);
        
        // メールの文章を読み終わったらゲーム終了
        yield return new WaitForSeconds(3f);
        setGameClearDisplay();
    }
    
    // 導入部エンディングのオブジェクト削除
    public override void memReleasePE()
    {
        // Destroys the PE2 tree. goMail, twaMobilebg and both text tweens were found under it, so
        // only their references need dropping.
        Destroy(goPE2);
        goPE2 = null;
        goMail = null;
        twaMobilebg = null;
        twpText1 = null;
        twpText2 = null;
    }
}
