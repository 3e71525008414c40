/*
 * Drives the in-game conversation UI. It loads a per-stage CSV and a shared hero-line CSV from
 * Resources into string grids, instantiates talk prefabs under GameMng panels, and fills their
 * NGUI labels, face sprites and tap handlers one row at a time. The caller passes a row index to
 * setCharaTalk or setCharaTalkOnly, which shows that row; setCharaTalkTapBtn then binds the tap
 * area to a named handler, often with the next row index, so the dialogue advances through outside
 * handlers calling back in. Each ...Data method must run before its per-row methods, and the
 * matching ...End method destroys the prefab and clears the references. Update runs a random eye
 * blink on whichever face animation was stored last, which is shared between the standing
 * character and the talk character.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;
using System.Linq;

/// <summary>
/// Expects GameMng, ViewCtrl, ItemCtrl and ZmCtrl on the same GameObject, because Awake fetches
/// them with GetComponent. It holds at most one talk set, one hero-line set and one standing
/// character at a time, since each is kept in a single field.
/// </summary>
public class TalkCtrl : MonoBehaviour {
    /// <summary>
    /// Object tagged "Manager"; Awake reads AppMng, PPMng and AdsMng from it.
    /// </summary>
    GameObject
        goMng           // GameObjectMng
        ;
    /// <summary>
    /// Also supplies goTmp, a shared scratch GameObject field that several methods here use while
    /// walking child objects and then set back to null, and iPPPlayingStgNum, which picks the stage
    /// CSV.
    /// </summary>
    AppMng  gcAppMng;
    PPMng   gcPPMng;
    AdsMng  gcAdsMng;
    GameMng
        gcGameMng       // GameMngクラス参照用
        ;
    ViewCtrl
        gcView;
    ItemCtrl
        gcItem;         //アイテムクラス参照用
    ZmCtrl
        gcZm;           // ZmCtrlクラス参照用

    //キャラトーク用
        //立ち絵用
        GameObject
            goStandChara;
        TweenAlpha
            twaStandBody,       // hide用でBodyにアタッチ
            twaStandFace;       // hide用でFaceにアタッチ
        TextAsset taStgCsvFile; //ステージ情報CSVファイル
        /// <summary>
        /// Filled by CSVLoad and addressed by the row number passed to setCharaTalk. Column 2 picks
        /// the face sprite and column 3 picks the tap action in setCharaTalkTapBtn. It is null
        /// after setCharaTalkEnd or setCharaTalkOnlyEnd until the next ...Data call.
        /// </summary>
        string[,] strStgLoadText;   // CSV読み込み用
                             // [ ],[ 0:会話 1:キャラNo 2:表情 3:フラグ]
        GameObject goCName;         // キャラ名用GameObject
        UILabel uilCNameText;       // キャラ名Label
        UILabel uilTalkContentsText;// 会話内容Label
        /// <summary>
        /// Shared by setCharaTalkData and setCharaTalkOnlyData; the matching End method destroys
        /// it.
        /// </summary>
        GameObject goTalkSet;       // トーク用Prefabを生成するように
        // トーク背景・キャラ・文章用
        GameObject goVibration;     // トークボックス用タイムアタック背景画像の振動用
        /// <summary>
        /// Enabled only for the "NextVibration" flag; every other flag in setCharaTalkTapBtn
        /// disables it.
        /// </summary>
        TweenPosition twpVibration; // 振動用
        GameObject goChara;         // Prefabのキャラクター用
        GameObject
            goCharaFace;            // 表情変更用Prefab
        UISprite    uisCharaFace;   // 表情変更Sprite
        // トーク画面追加のトーク用
        public GameObject goTalkTap;

        /// <summary>
        /// While this is true, Update reads uisanimEye every frame, so every path that nulls or
        /// destroys the face animation also clears this flag.
        /// </summary>
        bool bEyeBlink;         //目パチフラグ
        /// <summary>
        /// Counts seconds only while a blink is playing and is reset to zero once it passes 0.2 s.
        /// </summary>
        float fEyeBlinkTimer;   //目パチ制御用
        bool bEyeBlinkStart;    //目パチ開始判定用
        /// <summary>
        /// Points at the Face of the standing character or of the talk character, whichever was set
        /// last.
        /// </summary>
        UISpriteAnimation uisanimEye;
    //主人公台詞用
        TextAsset taHeroCsvFile;    //主人公セリフCSVファイル用
        /// <summary>
        /// Only column 0 is read. setMyTalkData fills it and setMyTalkEnd clears it.
        /// </summary>
        string[,] strHeroLoadText;  // CSV読み込み用
                                    // [ ],[ 0:台詞 ]
        UILabel uilMyTalkContentsText;  // 会話内容Label
        GameObject goMyTalkSet;     // トーク用Prefabを生成するように
        TweenPosition twpMyVibration;   // 振動用
        // トーク画面追加のトーク用
        GameObject goMyTalkTap;

    /// <summary>
    /// Must run before any other method here. If no object carries the Manager tag,
    /// FindGameObjectWithTag returns null and the GetComponent call after it throws
    /// NullReferenceException.
    /// </summary>
    void Awake() {
        this.goMng = GameObject.FindGameObjectWithTag("Manager");
        this.gcAppMng = this.goMng.GetComponent<AppMng>();
        this.gcPPMng = this.goMng.GetComponent<PPMng>();
        this.gcAdsMng = this.goMng.GetComponent<AdsMng>();
        this.gcGameMng = base.GetComponent<GameMng>();
        this.gcView = base.GetComponent<ViewCtrl>();
        this.gcItem = base.GetComponent<ItemCtrl>();
        this.gcZm = base.GetComponent<ZmCtrl>();
    }

	// Update is called once per frame
	void Update () {
        // Runs only after setStandChara, or a face code of "1" in setCharaTalk, has turned
        // blinking on.
        if( this.bEyeBlink ) {
            // Time accumulates only while a blink is playing, so the 0.2 s limit measures the
            // length of one blink.
            if( this.bEyeBlinkStart ) {
                // 経過時間を足していく
                fEyeBlinkTimer += Time.deltaTime;
            }

            // 経過時間が0.2秒以上
            if ( 0.2f < fEyeBlinkTimer ) {
                // 経過時間リセット
                fEyeBlinkTimer = 0.0f;
                // 目パチ終了
                this.uisanimEye.enabled = false;
                // Reset returns the sprite animation to its first frame, so the next blink plays
                // from the start.
                this.uisanimEye.Reset();
                // bool反転
                this.bEyeBlinkStart = false;
            }

            // 目パチ開始判定
            if( !bEyeBlinkStart ) {
                // The int overload excludes its maximum, so rand is 1 to 49 and a blink starts
                // with a 1-in-49 chance on each frame. At 60 frames per second the expected wait
                // is 49 frames, about 0.8 s, plus the 0.2 s blink, so roughly one blink per
                // second; the rate changes with frame rate. This check also runs in the same frame
                // a blink ends.
                int rand = UnityEngine.Random.Range( 1, 50 );
                if( rand == 1 ) {
                    // 目パチ開始判定フラグ
                    bEyeBlinkStart = true;
                    this.uisanimEye.enabled = true;
                }
            }
        }
    }

    /////////////////////////////////////////////////
    // 　void Method                                                                                          //
    /////////////////////////////////////////////////

    /**
     * CSVファイル読み込み
     *  返り値       :csv行列
     *  用語
     *   commonCSV   :マスタ読込csv
     */
    string[,] CSVLoad( TextAsset csvtext ) {
        // Reads TextAsset.text. If Resources.Load found nothing, or found an asset that is not a
        // TextAsset, the 'as' cast gave null and this line throws NullReferenceException.
        string[,] commonCSV = SplitCsvGrid( csvtext.text );
        return commonCSV;
    }

    /// <summary>
    /// Splits on '\n' only, so any '\r' stays at the end of each line and goes on to SplitCsvLine.
    /// The grid keeps lines.Length - 1 rows and one column fewer than the first line's field count.
    /// For the text "a,b,c,d,e\nf,g,h,i,j\n" the split gives three lines, the last one empty, and
    /// five fields, so the result is a 2x4 grid.
    /// </summary>
    string[,] SplitCsvGrid( string csvText ) {
        string[] lines = csvText.Split( "\n"[0] );

        // 配列の列数を取得
        int cols = 0;
        for ( int i = 0; i < lines.Length; i++ ) {
            string[] row = SplitCsvLine( lines[i] );
            cols = Mathf.Max( cols, row.Length );
            break;
        }

        // 配列を初期化
        string[,] grid = new string[lines.Length - 1, cols - 1];
        for ( int i = 0; i < lines.Length - 1; i++ ) {
            string[] row = SplitCsvLine( lines[i] );
            // The last field of every row is skipped, which matches the column count chosen above.
            for ( int j = 0; j < row.Length - 1; j++ ) {
                grid[i, j] = row[j];
                // Quoted fields arrive from SplitCsvLine with their doubled quotes still in them;
                // this step turns each "" pair into a single quote.
                grid[i, j] = grid[i, j].Replace( "\"\"", "\"" );
            }
        }
        return grid;
    }

    /// <summary>
    /// Each regex match yields one field through the named group x, which is group 1 under
    /// ExplicitCapture. An empty lookahead before a comma or line break gives "", a quoted run
    /// gives its inner text, and anything else gives the run up to the next comma or line break. A
    /// comma after the field is consumed with it. For example, a,,"b,c" yields three fields: a, an
    /// empty string, and b,c. A completely empty line yields no fields.
    /// </summary>
    string[] SplitCsvLine( string line ) {
        // Enumerable - LINQ リスト内を処理
        return ( from System.Text.RegularExpressions.Match m
                in Regex.Matches( line, @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
                                RegexOptions.ExplicitCapture )
                 select m.Groups[1].Value
                            ).ToArray();
    }
/*********************************************************************************************/
    /**
     * メソッド名　 :setStandChara()
     * 処理概要     :立ち絵用Prefabを生成と設定
     */
    public void setStandChara( int iCharaNum, int iTalkNo, Vector3 v3Scale, Vector3 v3Pos ) {
        // アクティブに対応
        this.goStandChara = MySystem.MyClass.setInstantiate
                                          ( gcGameMng.strPrefabPathCommon
                                            + "Stand/StandChara" + iCharaNum.ToString() );
        // The prefab path is built from the character number; for example, iCharaNum 3 loads
        // "Stand/StandChara3" under strPrefabPathCommon. The instance goes under goPanel4 with the
        // given scale and position, and tapping it calls ctrlStandTalkTap with iTalkNo as its only
        // argument.
        MySystem.MyClass.setParrent
                        ( ref this.goStandChara, ref this.gcGameMng.goPanel4
                         , v3Scale, v3Pos );

        //タッチを追加
        MySystem.MyClass.setBm( ref this.goStandChara, "ctrlStandTalkTap",
                                EnBtnTarget.MainPanel, new string[] { iTalkNo.ToString() }, false );
        // The TweenAlpha components on the root and on the Face child are stored but not started,
        // so setStandCharaTap can start both together.
        this.twaStandBody = goStandChara.GetComponent<TweenAlpha>();

        //Faceタグを取得
        this.gcAppMng.goTmp = this.goStandChara.transform.FindChild( "Face" ).gameObject;
        this.twaStandFace = this.gcAppMng.goTmp.GetComponent<TweenAlpha>();
        //目パチ用スプライトクラスを取得
        this.uisanimEye = this.gcAppMng.goTmp.GetComponent<UISpriteAnimation>();
        // goTmp lives on AppMng and is shared, so it is cleared after use and keeps no reference
        // to this Face child.
        this.gcAppMng.goTmp = null;

        // 目パチ用に
        this.fEyeBlinkTimer = 0.0f;
        // Turns on the Update blink loop for this Face animation with the timer at zero.
        // uisanimEye now points here, replacing any talk character's face.
        this.bEyeBlink = true;
    }

    /**
     * メソッド名　 :setStandCharaTap()
     * 処理概要     :立ち絵にタッチを設定
     */
    public void setStandCharaTap() {
        // タッチを追加
        this.twaStandBody.enabled = true;
        // Enabling the two TweenAlpha components starts the body and face tweens together.
        // setStandChara must have run first, or these fields are null.
        this.twaStandFace.enabled = true;
    }

    /**
     * メソッド名　 :destroyStandChara()
     * 処理概要     :立ち絵用Prefabのdestroyと後始末
     */
    public void destroyStandChara() {
        //DESTROY
        if( this.goStandChara != null ) {
            // Runs only if a standing character exists: it is destroyed and its tweens, blink
            // flags and face animation reference are cleared together.
            Destroy( this.goStandChara );
            this.goStandChara = null;
            this.twaStandBody = null;
            this.twaStandFace = null;

            // 目パチ用のを消さないとエラーがでる
            this.fEyeBlinkTimer = 0.0f;
            this.bEyeBlink = false;
            this.bEyeBlinkStart = false;
            this.uisanimEye = null;
        }
        // goPanel4 is hidden even when no standing character exists, so a second call only hides
        // the panel again.
        this.gcGameMng.goPanel4.SetActive( false );
    }

    /*********************************************************************************************/
    // キャラ用トーク /////////////////////////////////////////////////////

    /**
     * メソッド名　 :setCharaTalk()
     * 処理概要     :キャラトーク用Prefabを生成と設定
     */
    public void setCharaTalk( int iCharaTalkNo ) {
        // 会話毎の立ち絵の差し替えに対応
        if( goChara != null) {
            // The previous row's character is replaced: it is destroyed and blinking is stopped
            // before the new prefab and face animation are fetched.
            Destroy( this.goChara );
            this.goChara = null;
            this.bEyeBlink = false;

            // CSVとを読み込み非同期でのPrefab生成用にResources内アセットを削除
            Resources.UnloadUnusedAssets();
        }
        // 主人公だけのセッテイングが違い、背景に戻す
        if ( this.strStgLoadText[iCharaTalkNo, 1] != "0" ) {

            // Column 1 holds the character number as text. "0" shows no character and hides the
            // name box. Any other value loads "Talk/Chara" plus that text; for example, "4" loads
            // Talk/Chara4, which is placed under goVibration so it moves with the box's shake.
            this.goChara = MySystem.MyClass.setInstantiate( this.gcGameMng.strPrefabPathCommon
                                                            + "Talk/Chara"
                                                            + this.strStgLoadText[iCharaTalkNo, 1] );
            // Character 6 sits 100 units higher than the others; every other character sits at the
            // origin of goVibration.
            if ( this.strStgLoadText[iCharaTalkNo, 1] == "6" ) {
                // 獄中野郎用(色交換ためにキャラ画像ボックスを一つ追加した為位置移動)
                MySystem.MyClass.setParrent( ref this.goChara, ref this.goVibration
                                            , new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0.0f, 100.0f, 0.0f ) );
            } else {
                MySystem.MyClass.setParrent( ref this.goChara, ref this.goVibration
                                     , new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) );
            }

            //Faceタグを取得
            this.goCharaFace = this.goChara.transform.FindChild("Face").gameObject; 
            //Face部分を取得
            this.uisCharaFace = this.goCharaFace.GetComponent<UISprite>();

            // キャラ名表示
            this.goVibration.transform.FindChild( "CName" ).gameObject.SetActive( true );
            // The name comes from GetCharaName, so column 1 must parse as an int here. Numbers
            // outside 1 to 9 give an empty name.
            this.uilCNameText.text = GetCharaName( int.Parse( this.strStgLoadText[iCharaTalkNo, 1] ) ); 
        } else {
            // キャラ名消す
            this.gcAppMng.goTmp = this.goVibration.transform.FindChild( "CName" ).gameObject;
            this.gcAppMng.goTmp.SetActive( false );
            this.gcAppMng.goTmp = null;
        }

        //会話内容
        this.strStgLoadText[iCharaTalkNo, 0] = this.strStgLoadText[iCharaTalkNo, 0].Replace( '@', '\n' );
        // The label shows the row text after every '@' has become a line break. The converted text
        // is written back into the grid, so showing the same row again leaves it unchanged.
        this.uilTalkContentsText.text = this.strStgLoadText[iCharaTalkNo, 0];

        // TAPボタン設定を
        setCharaTalkTapBtn( iCharaTalkNo );

        //Face部分を
        if( this.strStgLoadText[iCharaTalkNo, 2] == "1" ) {
            // 目パチ用スプライトクラスを取得(リセット用に)
            this.uisCharaFace.spriteName = "face" + this.strStgLoadText[iCharaTalkNo, 2] + "_1";
            // 目パチ開始判定フラグ
            this.bEyeBlink = true;
            // 目パチ用スプライトクラスを取得
            this.uisanimEye = this.goCharaFace.GetComponent<UISpriteAnimation>();
            // 目パチをリセット
            this.uisanimEye.enabled = false;
            // Face code "1" shows sprite "face1_1" and turns blinking on. The animation is
            // disabled and reset first, so it waits for Update's random start.
            this.uisanimEye.Reset();
        } else if( this.strStgLoadText[iCharaTalkNo, 2] != "0" ) {
            // 目パチ用
            this.bEyeBlink = false;
            // Any other code except "0" stops blinking and shows a fixed face; "0" leaves the face
            // sprite and blink state as they were. Both branches use the face fields from the most
            // recently loaded character prefab.
            this.fEyeBlinkTimer = 0.0f;
            // 目パチ用スプライトクラスを取得
            this.uisanimEye = this.goCharaFace.GetComponent<UISpriteAnimation>();
            // 目パチをリセット
            this.uisanimEye.enabled = false;
            this.uisanimEye.Reset();
            this.bEyeBlinkStart = false;

            // For example, code "3" shows sprite "face3".
            this.uisCharaFace.spriteName = "face" + this.strStgLoadText[iCharaTalkNo, 2];
        }
    }

    /**
     * メソッド名　 :setCharaTalkData
     * 処理概要     :キャラトーク用CSVファイル読み込みTalkSetを生成と設定
     */
    public void setCharaTalkData() { 
        // キャラトーク用cvsファイルを読み込む
        this.taStgCsvFile = Resources.Load( this.gcGameMng.strPrefabPathCommon
                                                + "CSV/stg" + this.gcAppMng.iPPPlayingStgNum.ToString() ) as TextAsset;
        // AppMng.iPPPlayingStgNum chooses the stage CSV; stage 2 loads "CSV/stg2". The grid must
        // exist before setCharaTalk, which indexes it by row.
        this.strStgLoadText = CSVLoad( this.taStgCsvFile );

        // TalkSetのPrefab生成
        this.goTalkSet = MySystem.MyClass.setInstantiate( this.gcGameMng.strPrefabPathCommon + "Talk/TalkSet" );
        // TalkSet goes under GameMng.goPanel7 at unit scale and the origin. Its children
        // Vibration, CName/Text, TalkContents/Text and Tap are then looked up by name; if a child
        // is missing, FindChild returns null and .gameObject throws NullReferenceException.
        MySystem.MyClass.setParrent( ref this.goTalkSet, ref this.gcGameMng.goPanel7
                                    , new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) );

        // 各階層毎のgameobjectを指定
        // トーク背景・キャラ・文章用
        this.goVibration = this.goTalkSet.transform.FindChild( "Vibration" ).gameObject;
        // This TweenPosition produces the shake; setCharaTalkTapBtn turns it on or off for each
        // row.
        this.twpVibration = this.goVibration.GetComponent<TweenPosition>();
        // goTmp on AppMng serves as a moving pointer down the hierarchy and is cleared after each
        // label is found.
        this.gcAppMng.goTmp = this.goVibration.transform.FindChild( "CName" ).gameObject;
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "Text" ).gameObject;
        this.uilCNameText = this.gcAppMng.goTmp.GetComponent<UILabel>();
        this.gcAppMng.goTmp = null;
        this.gcAppMng.goTmp = this.goVibration.transform.FindChild( "TalkContents" ).gameObject;
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "Text" ).gameObject;
        this.uilTalkContentsText = this.gcAppMng.goTmp.GetComponent<UILabel>();
        this.gcAppMng.goTmp = null;
        // トーク画面追加のトーク用
        // 透明範囲
        this.goTalkTap = this.goTalkSet.transform.FindChild( "Tap" ).gameObject;
    }

    /**
     * メソッド名　 :setCharaTalkTapBtn()
     * 処理概要     :キャラトーク用BT設定 
     */
    public void setCharaTalkTapBtn( int iCharaTalkNo ) {
        // Column 3 of the row picks which handler name setBm binds to goTalkTap. Only "Next",
        // "NextVibration" and "NextTextOnlyTap" pass arguments, starting with the next row index
        // as text. A missing or unknown value, including the null cells left by short CSV rows,
        // falls to the default and binds ctrlCharaTalkEnd.
        switch( this.strStgLoadText[iCharaTalkNo, 3] ) {
            // For example, a "Next" flag on row 4 binds ctrlCharaTalkStart with "5", and the box
            // does not shake.
            case "Next":
                // CSVの行を送る
                MySystem.MyClass.setBm
                        ( ref this.goTalkTap, "ctrlCharaTalkStart", EnBtnTarget.MainPanel
                        , new string[] { (iCharaTalkNo + 1).ToString() }, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // Same binding as "Next", but the shake tween is left enabled while this row is shown.
            case "NextVibration":
                // CSVの行を送る
                MySystem.MyClass.setBm
                        ( ref this.goTalkTap, "ctrlCharaTalkStart", EnBtnTarget.MainPanel
                        , new string[] { (iCharaTalkNo + 1).ToString() }, false );
                // 振動有り
                this.twpVibration.enabled = true;
                break;
            // Binds setPrologueEndingPrepara with no arguments.
            case "Clear00":
                // クリア00吹き出し用
                MySystem.MyClass.setBm
                        ( ref this.goTalkTap, "setPrologueEndingPrepara", EnBtnTarget.MainPanel
                        , null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            case "Clear":
                // 振動無し
                this.twpVibration.enabled = false;
                MySystem.MyClass.setBm
                        ( ref this.goTalkTap, "setGameClearDisplay", EnBtnTarget.MainPanel
                        , null, false );
                break;
            case "TextOnly":
                // クリア用の最後の文章
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "ctrlCharaTalkEndOnly", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // endingの1かラストセリフ用
            case "Ending1":
                // クリア用の最後の文章
                // 雪麗を開く
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "setEndingYuuRei", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // True Endingの1かラストセリフ用
            case "TrueEnd":
                // クリア用の最後の文章
                // 雪麗を開く
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "setTrueEndingYuuRei", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // This flag and each one below it, except "NextTextOnlyTap", bind a single fixed
            // handler with no arguments and disable the shake.
            case "NextEndingBurue":
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "ctrlTrueEndBurue", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            case "NextEndingBurue2":
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "ctrlTrueEndBurue2", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // ハッピーエンド用
            case "HappyEnd":
                MySystem.MyClass.setBm
                            ( ref this.goTalkTap, "ctrlHappyEnd", EnBtnTarget.MainPanel,
                                    null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
            // 文章のみで画面タップで次の文章に対応 //
            case "NextTextOnlyTap":
                // Binds ctrlCharaTalkOnlyStart with two arguments: the next row index and the
                // literal "1".
                MySystem.MyClass.setBm
                    ( ref this.goTalkTap, "ctrlCharaTalkOnlyStart", EnBtnTarget.MainPanel,
                      new string[] { (iCharaTalkNo + 1).ToString(), "1" }, false );
                // 振動無し
                this.twpVibration.enabled = false;
            break;
            // 気がつきシーン用 //
            case "NextWakeUp":
                MySystem.MyClass.setBm
                    ( ref this.goTalkTap, "setWakeUp", EnBtnTarget.MainPanel,
                      null, false );
                // 振動無し
                this.twpVibration.enabled = false;
            break;
            // 振動無し、次の行へ以外
            default:
                // CSVの行を送る
                MySystem.MyClass.setBm
                        ( ref this.goTalkTap, "ctrlCharaTalkEnd", EnBtnTarget.MainPanel, null, false );
                // 振動無し
                this.twpVibration.enabled = false;
                break;
        }
    }

    /**
     * メソッド名　 :setTalkWhiteFlash()
     * 処理概要     :白フラッシュの呼び出し
     */
    public void setTalkWhiteFlash() {

        // 文字を伸ばして戻す白フラッシュ再生
        GameObject goTmp
            = this.goTalkSet.transform.FindChild("WhiteFlash").gameObject;
        TweenAlpha twhi 
            = goTmp.GetComponent<TweenAlpha>();
        // Enabling the TweenAlpha on the TalkSet's WhiteFlash child plays the flash. An open
        // TalkSet from one of the ...Data methods is required.
        twhi.enabled = true;

        // 稲妻SE
        GameSE.instance.PlaySE( "HIKARI" );
        // The sound plays now and again 0.3 s later through scHikari. The coroutine is started by
        // name, so StopCoroutine("scHikari") can cancel the second sound.
        StartCoroutine( "scHikari" );
    }
    IEnumerator scHikari() {
        // WaitForSeconds uses scaled time, so a Time.timeScale of zero holds back the second
        // sound.
        yield return new WaitForSeconds( 0.3f );
        GameSE.instance.PlaySE( "HIKARI" );
        yield break;
    }
    /**
     * メソッド名　 :setCharaTalkEnd()
     * 処理概要     :キャラトーク終了
     */
    public void setCharaTalkEnd() {
        // Destroys the character and the TalkSet, then clears every talk reference.
        // setCharaTalkData must load the stage CSV again before the next talk can be shown.
        Destroy( this.goChara );
        Destroy( this.goTalkSet );

        // 参照解除しておく
        this.taStgCsvFile = null;
        this.strStgLoadText = null;
        this.goCName = null;
        this.uilCNameText = null;
        this.uilTalkContentsText = null;
        this.goTalkSet = null;
        this.goVibration = null;
        this.twpVibration = null;
        this.goChara = null;
        this.goCharaFace = null;
        this.uisCharaFace = null;
        this.goTalkTap = null;

        // 目パチ用のを消さないとエラーがでる
        this.bEyeBlink = false;
        this.fEyeBlinkTimer = 0.0f;
        this.bEyeBlinkStart = false;
        this.uisanimEye = null;

        // CSV読み込み用の参照を解放
        Resources.UnloadUnusedAssets();
    }

    /**
     * メソッド名　 :GetCharaName()
     * 処理概要     :キャラNoから名前のStringを返す
     */
    public static string GetCharaName( int iCharaNo ) {
        // Static, so it can be called without an instance. Numbers 1 to 9 map to names; anything
        // else, such as 0 for no character, returns string.Empty. Numbers 3 and 9 return the same
        // name.
        string strName = string.Empty;
        switch( iCharaNo ) {
            case 1:
                {
                    strName = "辉夫";
                    break;
                }
            case 2:
                {
                    strName = "哲郎";
                    break;
                }
            case 3:
                {
                    strName = "清子";
                    break;
                }
            case 4:
                {
                    strName = "绫菜";
                    break;
                }
            case 5:
                {
                    strName = "里美";
                    break;
                }
            case 6:
                {
                    strName = "美洲豹\0";
                    break;
                }
            case 7:
                {
                    strName = "巴恵";
                    break;
                }
            case 8:
                {
                    strName = "静恵";
                    break;
                }
            case 9:
                {
                    strName = "清子";
                    break;
                }
            default:
                break;
        }
        return strName;
    }
/*********************************************************************************************/
    // キャラ用文章のみ(会話用) /////////////////////////////////////////////////////

    /**
     * メソッド名　 :setCharaTalkOnly()
     * 処理概要     :キャラトーク用Prefabを生成と設定
     */
    public void setCharaTalkOnly( int iCharaTalkNo ) {
        //キャラ名
        this.uilCNameText.text = GetCharaName( int.Parse( this.strStgLoadText[iCharaTalkNo, 1] ) );

        //会話内容
        this.strStgLoadText[iCharaTalkNo, 0] = this.strStgLoadText[iCharaTalkNo, 0].Replace( '@', '\n' );
        // Unlike setCharaTalk, this keeps the current character, face and name-box visibility and
        // only changes the name label, text and tap binding. Column 1 goes through int.Parse, so
        // an empty or non-numeric cell throws FormatException.
        this.uilTalkContentsText.text = this.strStgLoadText[iCharaTalkNo, 0];

        // TAPボタン設定を
        setCharaTalkTapBtn( iCharaTalkNo );
    }

    /**
     * メソッド名　 :setCharaTalkOnlyData
     * 処理概要     :キャラトーク用CSVファイル読み込みTalkSetを生成と設定
     */
    public void setCharaTalkOnlyData( bool bTap = false ) {
        // キャラトーク用cvsファイルを読み込む
        this.taStgCsvFile = Resources.Load( this.gcGameMng.strPrefabPathCommon
                                            + "CSV/stg" + this.gcAppMng.iPPPlayingStgNum.ToString() ) as TextAsset;
        // Loads and looks up exactly what setCharaTalkData does; the only difference is that the
        // Tap area is hidden unless bTap is true.
        this.strStgLoadText = CSVLoad( this.taStgCsvFile );

        // TalkSetのPrefab生成
        this.goTalkSet = MySystem.MyClass.setInstantiate( this.gcGameMng.strPrefabPathCommon + "Talk/TalkSet" );
        MySystem.MyClass.setParrent( ref this.goTalkSet, ref this.gcGameMng.goPanel7
                                    , new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) );

        // 各階層毎のgameobjectを指定
        // トーク背景・キャラ・文章用
        this.goVibration = this.goTalkSet.transform.FindChild( "Vibration" ).gameObject;
        this.twpVibration = this.goVibration.GetComponent<TweenPosition>( );
        this.gcAppMng.goTmp = this.goVibration.transform.FindChild( "CName" ).gameObject;
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "Text" ).gameObject;
        this.uilCNameText = this.gcAppMng.goTmp.GetComponent<UILabel>( );
        this.gcAppMng.goTmp = null;
        this.gcAppMng.goTmp = this.goVibration.transform.FindChild( "TalkContents" ).gameObject;
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "Text" ).gameObject;
        this.uilTalkContentsText = this.gcAppMng.goTmp.GetComponent<UILabel>( );
        this.gcAppMng.goTmp = null;
        // トーク画面追加のトーク用
        // 透明範囲
        this.goTalkTap = this.goTalkSet.transform.FindChild( "Tap" ).gameObject;
        // 非表示
        if ( !bTap ) {
            // With the default bTap of false, the Tap object stays inactive, so it receives no
            // taps even after setCharaTalkOnly binds a handler to it.
            this.goTalkTap.SetActive( false );
        }
    }

    /**
     * メソッド名　 :setCharaTalkOnlyEnd()
     * 処理概要     :キャラトーク終了
     */
    public void setCharaTalkOnlyEnd() {
        // Unlike setCharaTalkEnd, this destroys only the TalkSet and leaves goChara and the blink
        // state as they are.
        Destroy( this.goTalkSet );

        // 参照解除しておく
        this.taStgCsvFile = null;
        this.strStgLoadText = null;
        this.goCName = null;
        this.uilCNameText = null;
        this.uilTalkContentsText = null;
        this.goTalkSet = null;
        this.goVibration = null;
        this.twpVibration = null;
        this.goTalkTap = null;

        // CSV読み込み用の参照を解放
        Resources.UnloadUnusedAssets();
    }

/*********************************************************************************************/
    // キャラ用トーク /////////////////////////////////////////////////////

    /**
     * メソッド名　 :setMyTalk()
     * 処理概要     :主人公台詞用
     */
    public void setMyTalk( int iTalkNo ) {
        // 会話内容
        this.strHeroLoadText[iTalkNo, 0] = this.strHeroLoadText[iTalkNo, 0].Replace( '@', '\n' );
        // Hero lines use only column 0 of the herocommon grid, so setMyTalkData must have run
        // first. The '@' conversion is stored back as in setCharaTalk. No tap binding is set here;
        // setMyTalkTapBtn or setMyTalkTapBtnNext chooses it.
        this.uilMyTalkContentsText.text = this.strHeroLoadText[iTalkNo, 0];
    }

    /**
     * メソッド名　 :setMyTalkData
     * 処理概要     :トーク用CSVファイル読み込みTalkSetを生成と設定
     */
    public void setMyTalkData() { 
        // 主人公セリフ用cvsファイルを読み込む
        this.taHeroCsvFile = Resources.Load( this.gcGameMng.strPrefabPathCommon + "CSV/herocommon" ) as TextAsset;
        // Loads the shared "CSV/herocommon" file, whatever the current stage.
        this.strHeroLoadText = CSVLoad( this.taHeroCsvFile );

        // TalkSetのPrefab生成
        this.goMyTalkSet = MySystem.MyClass.setInstantiate( this.gcGameMng.strPrefabPathCommon + "Talk/MyTalkSet" );
        // MyTalkSet also goes under goPanel7, alongside any open TalkSet.
        MySystem.MyClass.setParrent( ref this.goMyTalkSet, ref this.gcGameMng.goPanel7
                                    , new Vector3( 1.0f, 1.0f, 1.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) );

        // 各階層毎のgameobjectを指定
        // トーク背景・キャラ・文章用
        this.gcAppMng.goTmp = this.goMyTalkSet.transform.FindChild( "Vibration" ).gameObject;
        // Only the TweenPosition and the text label are kept from Vibration; the Vibration object
        // itself is not stored.
        this.twpMyVibration = this.gcAppMng.goTmp.GetComponent<TweenPosition>( );
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "TalkContents" ).gameObject;
        this.gcAppMng.goTmp = this.gcAppMng.goTmp.transform.FindChild( "Text" ).gameObject;
        this.uilMyTalkContentsText = this.gcAppMng.goTmp.GetComponent<UILabel>( );
        this.gcAppMng.goTmp = null;
        // 透明範囲
        this.goMyTalkTap = this.goMyTalkSet.transform.FindChild( "Tap" ).gameObject;
    }

    /**
     * メソッド名　 :setMyTalkTapBtn
     * 処理概要     :キャラトーク用BT設定 
     */
    public void setMyTalkTapBtn( string strFunc = null ) {
        // A given name is bound as the tap handler; the default of null binds ctrlMyTalkEnd
        // instead. Either way no arguments are passed and the shake is turned off.
        if ( strFunc != null ) {
            MySystem.MyClass.setBm
                    ( ref this.goMyTalkTap, strFunc, EnBtnTarget.MainPanel, null, false );
            // 振動無し
            this.twpMyVibration.enabled = false;
        } else {
            // CSVの行を送る
            MySystem.MyClass.setBm
                    ( ref this.goMyTalkTap, "ctrlMyTalkEnd", EnBtnTarget.MainPanel, null, false );
            // 振動無し
            this.twpMyVibration.enabled = false;
        }
    }

    /**
     * メソッド名　 :setMyTalkTapBtnNext
     * 処理概要     :キャラトーク用BT設定で次の行数を送る場合
     */
    public void setMyTalkTapBtnNext(int iNextNo) {
        // CSVの行を送る
        MySystem.MyClass.setBm
                ( ref this.goMyTalkTap, "ctrlMyTalkEndStart", EnBtnTarget.MainPanel,
                  new string[] { iNextNo.ToString() }, false );
        // 振動無し
        this.twpMyVibration.enabled = false;
    }

    /**
     * メソッド名　 :setMyTalkEnd()
     * 処理概要     :主人公台詞終了
     */
    public void setMyTalkEnd() {
        // 主人公セリフがあればKILL
        if ( this.goMyTalkSet != null ) {
            // Because of the null check, a second call does nothing; otherwise the hero set is
            // destroyed, its references are cleared and unused assets are unloaded.
            Destroy( this.goMyTalkSet );

            // 参照解除しておく
            this.goMyTalkSet = null;
            this.taHeroCsvFile = null;
            this.strHeroLoadText = null;
            this.uilMyTalkContentsText = null;
            this.twpMyVibration = null;
            this.goMyTalkTap = null;

            // CSV読み込み用の参照を解放
            Resources.UnloadUnusedAssets();
        }
    }

    /**
     * メソッド名　 :memRelease()
     * 処理概要     :メモリ解放
     */
    public void memRelease() {
        //キャラトーク用
            //立ち絵用
            this.goStandChara = null;
            // Only drops references; nothing is destroyed here, so objects still in the scene
            // remain until something else destroys them.
            this.twaStandBody = null;
            this.twaStandFace = null;
            this.taStgCsvFile = null;
            this.strStgLoadText = null;
            this.goCName = null;
            this.uilCNameText = null;
            this.uilTalkContentsText = null;
            this.goTalkSet = null;
            this.goVibration = null;        // トーク背景は常時変化なし
            this.twpVibration = null;
            this.goChara = null;            // Prefabのキャラクター用
            this.goCharaFace = null;
            this.uisCharaFace = null;
            this.goTalkTap = null;   // トーク画面追加のトーク用
            //目パチ用
            this.bEyeBlink = false;
            // The blink flags are cleared along with uisanimEye, so Update stops running its blink
            // steps.
            this.fEyeBlinkTimer = 0.0f;
            this.bEyeBlinkStart = false;
            this.uisanimEye = null;
        //主人公台詞用
            this.taHeroCsvFile = null;
            this.strHeroLoadText = null;
            this.uilMyTalkContentsText = null;
            this.goMyTalkSet = null;     // トーク用Prefabを生成するように
            this.twpMyVibration = null;   // 振動用
            this.goMyTalkTap = null;   // トーク画面追加のトーク用
        // The manager references are dropped too, so afterwards the methods here that go through
        // GameMng or AppMng throw NullReferenceException.
        this.gcGameMng = null;
        this.gcView    = null;
        this.gcItem    = null;
        this.gcZm      = null;
        this.goMng     = null;
        this.gcAppMng  = null;
        this.gcPPMng   = null;
        this.gcAdsMng  = null;
    }
}
