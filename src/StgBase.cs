/*
 * A per-stage MonoBehaviour base that wires the scene's controllers together and runs the shared
 * interaction flow: room and view changes, zoom-ins, item pickup and selection, character and self
 * talk, memory cards, blood and ghost effects, and the clear and bad-end screens. StgBaseAwake
 * must run before anything else, because it caches the components every other method dereferences,
 * shows the stage title and builds the saved room and view. Most public methods are called by name
 * from buttons set up through setBm, and the empty virtual methods are hooks a stage subclass
 * overrides. State is shared through GameMng's object lists, panels and the bZm and bZmItem flags,
 * plus this class's zoom history and talk number.
 */
using UnityEngine;

//-----------------------------------------
//	StgBase.cs
//-----------------------------------------
public class StgBase : MonoBehaviour
{
	///////////////////////////////
	//	GameObject
	///////////////////////////////
	protected GameObject goMng;				//	RoomScene管理オブジェクト
	/// <summary>
	/// AppMng, PPMng and AdsMng come from the Manager-tagged object, while GameMng through ZmCtrl
	/// come from this script's own GameObject; all stay null until StgBaseAwake runs.
	/// </summary>
	protected AppMng gcAppMng;				//	AppMngスクリプト
	protected PPMng gcPPMng;				//	PPMngスクリプト
	protected AdsMng gcAdsMng;				//	AdsMngスクリプト
	protected GameMng gcGameMng;			//	GameMngスクリプト
	protected ViewCtrl gcView;				//	ViewCtrlスクリプト
	protected TalkCtrl gcTalk;				//	TalkCtrlスクリプト
	protected ItemCtrl gcItem;				//	ItemCtrlスクリプト
	protected ZmCtrl gcZm; 					//	ZmCtrlスクリプト
	/// <summary>
	/// Exists only while gcGameMng.bZm is true: ctrlZmIn creates it on the first zoom level, and
	/// ctrlZmOut destroys it when the zoom history empties.
	/// </summary>
	public GameObject goZmBg;				//	ずーむ画像格納
	/// <summary>
	/// Paired with gcGameMng.bZmItem: setZmItemBg creates it only when that flag is false, and
	/// ctrlZmItemEnd destroys it and clears the flag.
	/// </summary>
	public GameObject goZmItemBg;			//	ずーむアイテム使用時の背景
	/// <summary>
	/// Created in StgBaseAwake under panel 8 and destroyed by setTitleEnd.
	/// </summary>
	public GameObject goTitle;				//	場所移動時演出格納
	/// <summary>
	/// Shared by the clear screen and setFadeInOut, which destroys any existing instance before
	/// making a new one, so at most one fade is referenced here.
	/// </summary>
	public GameObject goGameClearFade;		//	背景Fade格納
	/// <summary>
	/// Set only in setGameClearDisplay; setFadeInOut replaces the fade object without updating this
	/// tween field.
	/// </summary>
	public TweenAlpha twaGameClearFade;		//	背景Fade用タグ格納
	/// <summary>
	/// Holds the clear view after setGameClearDisplay, or the game-over view after scBadEndDisplay,
	/// since both assign this one field.
	/// </summary>
	public GameObject goGameClear;			//	ゲームクリア表示格納
	//
	///////////////////////////////
	//	int
	///////////////////////////////
	public int iCharaTalkNo;	// キャラ発言番号格納
	//
	///////////////////////////////
	//	Dictionary<>変数
	///////////////////////////////
	private static System.Collections.Generic.Dictionary<string, int> cp;
	//
	///////////////////////////////
	//	List変数
	///////////////////////////////
	public System.Collections.Generic.List< string > listZmHistory = new System.Collections.Generic.List< string >();		// ずーむ履歴記録
	//
	///////////////////////////////
	//	Start関数
	///////////////////////////////
	//
	/// <summary>
	/// スタート関数
	/// </summary>
	 public void StgBaseAwake()
	{
		// If no object carries the Manager tag, FindGameObjectWithTag returns null and the next
		// GetComponent call throws, so the whole stage setup depends on that object being present.
		goMng = GameObject.FindGameObjectWithTag("Manager");
		gcAppMng = goMng.GetComponent<AppMng>();
		gcPPMng = goMng.GetComponent<PPMng>();
		gcAdsMng = goMng.GetComponent<AdsMng>();
		// These lookups use this object's own GetComponent, so GameMng, ViewCtrl, TalkCtrl,
		// ItemCtrl and ZmCtrl must sit on the same GameObject as the stage script.
		gcGameMng = GetComponent<GameMng>();
		gcView = GetComponent<ViewCtrl>();
		gcTalk = GetComponent<TalkCtrl>();
		gcItem = GetComponent<ItemCtrl>();
		gcZm = GetComponent<ZmCtrl>();
		//
		goTitle = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Title/Title" + gcAppMng.iPPPlayingStgNum.ToString());
		// The title prefab name ends with the playing stage number; for stage 3 it loads
		// Title/Title3 under the common prefab path, and it stays under panel 8 until setTitleEnd
		// removes it.
		MySystem.MyClass.setParrent(ref goTitle, ref gcGameMng.goPanel8);
		//
		ctrlChgView(new string[] { gcAppMng.iPPPlayingRoomNum.ToString(), gcAppMng.iPPPlayingViewNum.ToString(), "1" });
		// StgAwake runs after the first ctrlChgView, so a subclass sees the initial view already
		// built. That call passes three elements, and the third "1" makes the length 3, which
		// skips the view sound that plays only for two-element arrays.
		StgAwake();
	}
	//
	public virtual void StgAwake()
	{
	}
	//
	/// <summary>
	/// 部屋毎のタイトル終了メソッド呼出
	/// </summary>
	public void setTitleEnd()
	{
		// The title is destroyed and its field cleared before unused assets are unloaded, and
		// setTitleEndNext runs last, so an override already sees goTitle as null.
		Destroy(goTitle);
		goTitle = null;
		Resources.UnloadUnusedAssets();
		setTitleEndNext();
	}
	//
	/// <summary>
	/// タイトル終了時所定メソッド呼出用
	/// </summary>
	public virtual void setTitleEndNext()
	{
	}
	//
	///////////////////////////////
	//	部屋・ビュー移動関連
	///////////////////////////////
	//
	/// <summary>
	/// 部屋・ビュー移動時コントローラー
	/// </summary>
	/// <param name="strArrArg">Indexの0番目に部屋番号。1番目にビュー番号。ならない場合がある。</param>
	public void ctrlChgView(string[] strArrArg)
	{
		//
		//	SE
		//
		if (strArrArg.Length == 2) GameSE.instance.PlaySE("VIEW");
		//
		//
		//	キャラ格納
		//
		gcTalk.destroyStandChara();
		//
		//
		//	PPMng系
		//
		gcPPMng.setPPPlayingRoomAndViewNum(int.Parse(strArrArg[0]), int.Parse(strArrArg[1]));
		//
		//
		//	View変更系
		//
		gcView.setDestroyWaste();
		// Both room and view strings go through int.Parse, so a missing or non-numeric element
		// throws before anything is rebuilt. The order below matters: the stand character is
		// removed and PPMng is given the new numbers first, then the old view is torn down and the
		// background swapped, and only after that are the footer, the common objects and the room
		// hooks built. For example, the {"5","1"} button from setRoomDoorOpen moves to room 5 view
		// 1 and plays the view sound, because the array has exactly two elements.
		gcView.chgBgObj();
		// The unload comes after the old view's objects are discarded and the new background is
		// set, so assets used only by the previous view can be released.
		Resources.UnloadUnusedAssets();
		//
		//
		//	フッターボタン系
		//
		ctrlFooterBtn();
		//
		//
		//	オートジェネレーターによるオブジェクト系
		//
		ctrlObjAutoGen();
		//
		//
		//	独自要素
		//
		ctrlChgViewExtend();
		//
		//	幽霊出現確率
		//
		int iPercent = UnityEngine.Random.Range(1, 25);
		// Random.Range with int bounds leaves out the upper bound, so iPercent runs from 1 to 24.
		// About one view change in 24 starts the ghost encounter, and the change made in
		// StgBaseAwake counts too.
		if (iPercent == 1) ctrlEncountYuureiStart();
	}
	//
	/// <summary>
	/// 独自要素を足したい場合
	/// </summary>
	public virtual void ctrlChgViewExtend()
	{
	}
	//
	/// <summary>
	/// フッターボタン制御
	/// </summary>
	public void ctrlFooterBtn()
	{
		// Called at the end of view changes, zoom in and out, talk endings and zoom-item endings,
		// so the footer buttons are rebuilt for whatever state results.
		gcView.setFooterBtn();
	}
	//
	/// <summary>
	/// オートジェネレーターによるオブジェクト制御
	/// </summary>
	public void ctrlObjAutoGen()
	{
		// The common objects are set before the room hook runs, so objects added by
		// ctrlObjAutoGenExtends are created after them.
		gcView.setCommonObj();		// 共通オブジェクト設定
		ctrlObjAutoGenExtends();	// 各部屋毎オブジェクト設定
	}
	//
	/// <summary>
	/// 各部屋毎オブジェクト設定
	/// </summary>
	public virtual void ctrlObjAutoGenExtends()
	{
		// Each room and view pair maps to at most one shared fixture. Rooms 1 and 2 at view 3 get
		// the stair door, room 3 at view 1 gets the elevator door, and room 5 at views 1 to 3 gets
		// the shoebox, the cupboard or the bathroom setup. Any other pair adds nothing. An
		// override that does not call base drops these fixtures.
		switch( gcAppMng.iPPPlayingRoomNum )
		{
		case 1:		// 自室
			switch( gcAppMng.iPPPlayingViewNum )
			{
			case 3:
				setCommonObjExtendStairDoor();
				break;
			}
			break;
		//
		case 2:		// プラス1階部屋
			switch( gcAppMng.iPPPlayingViewNum )
			{
			case 3:
				setCommonObjExtendStairDoor();
				break;
			}
			break;
		//
		case 3:		// Dx1階部屋
			switch( gcAppMng.iPPPlayingViewNum )
			{
			case 1:		// スタート
				setCommonObjExtendElevatorDoor();
				break;
			}
			break;
		//
		case 5:		// 自室内
			switch( gcAppMng.iPPPlayingViewNum )
			{
			case 1:		// Shoebox
				setCommonObjExtendShoeboxDoor();
				break;
			//
			case 2:		// Cupboard
				setCommonObjExtendCupboardDoor();
				break;
			//
			case 3:		// bathroom
				// setCommonObjExtendBathroomWater has an empty body in this class, so room 5 view
				// 3 gains nothing unless a subclass overrides it.
				setCommonObjExtendBathroomWater();
				break;
			}
			break;
		}
	}
	//
	/// <summary>
	/// 共通オブジェクト　その１：階段戸
	/// </summary>
	public virtual void setCommonObjExtendStairDoor()
	{
		//
		//	格納
		//
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObj3,
			"StairDoorLock",									// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/View/StairDoorLock",		// Prefabパス
			false,												// Color管理 着色する場合Trueをいれる
			false,												// TweenPosition有無
			false,												// TweenAlpha有無
			true,												// BoxCollider有無
			false												// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObj3, ref gcGameMng.goPanel1);
		//
		//
		//	Button.ButtonMessage追加
		//
		MySystem.MyClass.setBm(
			ref gcGameMng.listObj3,
			"ctrlStairDoor"		// 呼出メソッド名
			);
	}
	//
	/// <summary>
	/// 共通オブジェクト　その１：エレベーター扉
	/// </summary>
	public virtual void setCommonObjExtendElevatorDoor()
	{
		//
		//	格納
		//
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObj7,
			"R3V1ElevatorDoor",									// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/View/R3V1ElevatorDoor",		// Prefabパス
			false,												// Color管理 着色する場合Trueをいれる
			false,												// TweenPosition有無
			false,												// TweenAlpha有無
			true,												// BoxCollider有無
			false												// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObj7, ref gcGameMng.goPanel1);
		//
		//
		//	Button.ButtonMessage追加
		//
		MySystem.MyClass.setBm(
			ref gcGameMng.listObj7,
			"ctrlElevatorDoor"		// 呼出メソッド名
			);
	}
	//
	/// <summary>
	/// 共通オブジェクト　その１：靴箱
	/// </summary>
	public virtual void setCommonObjExtendShoeboxDoor()
	{
		//
		//	格納
		//
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObj9,
			"R5V1ShoeboxDoor",									// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/View/R5V1ShoeboxDoor",		// Prefabパス
			false,												// Color管理 着色する場合Trueをいれる
			false,												// TweenPosition有無
			false,												// TweenAlpha有無
			false,												// BoxCollider有無
			false												// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObj9, ref gcGameMng.goPanel1);
		//
		//
		//	Button.ButtonMessage追加
		//
		MySystem.MyClass.setBm(
			ref gcGameMng.listObj9,
			"ctrlShoeboxDoor"		// 呼出メソッド名
			);
	}
	//
	/// <summary>
	/// 共通オブジェクト　その１：食器棚
	/// </summary>
	public virtual void setCommonObjExtendCupboardDoor()
	{
		//
		//	格納
		//
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObj10,
			"R5V2CupboardDoor",									// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/View/R5V2CupboardDoor",		// Prefabパス
			true,												// Color管理 着色する場合Trueをいれる
			true,												// TweenPosition有無
			true,												// TweenAlpha有無
			false,												// BoxCollider有無
			false												// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObj10, ref gcGameMng.goPanel1);
		//
		//
		//	Button.ButtonMessage追加
		//
		MySystem.MyClass.setBm(
			ref gcGameMng.listObj10,
			"ctrlCupboard",		// 呼出メソッド名
			EnBtnTarget.MainPanel,
			new string[] { "1" }
			);
	}
	//
	/// <summary>
	/// 共通オブジェクト　その１：浴室
	/// </summary>
	public virtual void setCommonObjExtendBathroomWater()
	{
	}
	//
	/// <summary>
	/// 各部屋扉制御基礎
	/// </summary>
	public virtual void ctrlRoomDoor()
	{
		// setRoomDoorClose already starts the self talk and turns the footer buttons inactive;
		// this method calls setNonActiveFooterBtn again afterwards.
		setRoomDoorClose();
		gcView.setNonActiveFooterBtn();
	}
	//
	/// <summary>
	/// 扉を閉める
	/// </summary>
	public void setRoomDoorClose()
	{
		int iElementNum;
		// R4V1Door must already be in listObj8, because the returned index is used directly.
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj8, "R4V1Door" );
		// The tween's enabled flag serves as the busy check. While it is enabled, a repeated tap
		// neither restarts the close motion nor replays the sound; the effect can only fire again
		// once the tween is disabled.
		if( gcGameMng.listObj8[iElementNum].twpObj.enabled == false )
		{
			gcGameMng.listObj8[iElementNum].twpObj.enabled = true;
			GameSE.instance.PlaySE( "RDClose" );
		}
		//
		ctrlMyTalkStart2( new string[] { "1", "51" } );
		gcView.setNonActiveFooterBtn();
	}
	//
	/// <summary>
	/// 扉を開ける
	/// ※個別メソッドによる
	/// </summary>
	public void setRoomDoorOpen()
	{
		// Every index below is looked up again by name just before it is used, because each
		// RemoveAt shifts the later entries of listObj8 and would make an earlier index point at
		// the wrong object.
		GameSE.instance.PlaySE( "RDOpen" );
		//
		//	Nameplateと郵便受け削除
		//
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj8, "Nameplate" );
		// The GameObject is destroyed before its entry is removed, so listObj8 never keeps an
		// entry whose object has been discarded.
		Destroy( gcGameMng.listObj8[iElementNum].goObj );
		gcGameMng.listObj8.RemoveAt( iElementNum );
		//
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj8, "MailingMouth" );
		Destroy( gcGameMng.listObj8[iElementNum].goObj );
		gcGameMng.listObj8.RemoveAt( iElementNum );
		//
		//	R4V1Door変更
		//
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj8, "R4V1Door" );
		gcGameMng.listObj8[iElementNum].uisObj.spriteName = "stg00_bg4_door2";
		// The door sprite changes and its collider is turned off, so the door no longer reacts to
		// taps. The new R4V1InteriorMove object carries the button instead, and it calls
		// ctrlChgView with {"5","1"}, which moves to room 5 view 1.
		gcGameMng.listObj8[iElementNum].bcObj.enabled = false;
		//
		//
		//	R4V1InteriorMove格納
		//
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObj8,
			"R4V1InteriorMove",												// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/View/R4V1InteriorMove",	// Prefabパス
			false,									// Color管理 着色する場合Trueをいれる
			false,									// TweenPosition有無
			false,									// TweenAlpha有無
			false,									// BoxCollider有無
			false									// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObj8, ref gcGameMng.goPanel1);
		//
		//
		//	Button.ButtonMessage追加
		//
		MySystem.MyClass.setBm(
			ref gcGameMng.listObj8,
			"ctrlChgView",							// 呼出メソッド名
			EnBtnTarget.MainPanel,
			new string[] { "5", "1" }
			);
	}
	//
	/// <summary>
	/// ネームプレート確認
	/// </summary>
	public virtual void ctrlNamepanel()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj8, "Nameplate" );
		// Unlike the door handlers, the nameplate tween is turned on without checking whether it
		// is already enabled, so the sound plays on every tap.
		GameSE.instance.PlaySE( "HYOUSATSU" );
		//
		gcGameMng.listObj8[iElementNum].twpObj.enabled = true;
	}
	//
	/// <summary>
	/// 靴箱扉制御基礎
	/// </summary>
	public virtual void ctrlShoeboxDoor()
	{
		setShoeboxOpen();
	}
	//
	/// <summary>
	/// 靴箱開ける
	/// </summary>
	public void setShoeboxOpen()
	{
		int iElementNum;
		//
		//	扉削除
		//
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj9, "R5V1ShoeboxDoor" );
		GameSE.instance.PlaySE( "GETA" );
		// The shoebox door is removed outright rather than swapped, so afterwards listObj9 holds
		// no R5V1ShoeboxDoor entry.
		Destroy( gcGameMng.listObj9[iElementNum].goObj );
		gcGameMng.listObj9.RemoveAt( iElementNum );
	}
	//
	/// <summary>
	/// 食器棚扉制御基礎
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public virtual void ctrlCupboard( string[] strArrArg )
	{
		// The argument is the state to move to. The cupboard button is created with {"1"}, so the
		// first tap opens it; setCupboardOpen rewires it to {"0"}, which falls to the default
		// branch and closes it; setCupboardClose sets {"1"} again. No button built in this class
		// passes "2".
		int iCupboardState = int.Parse( strArrArg[0] );
		//
		switch( iCupboardState )
		{
			case 1:		// 開け
				setCupboardOpen();
				break;
			
			case 2:		// 揺れ
				setCupboardShake();
				break;
			
			default:	// 閉め
				setCupboardClose();
				break;
		}
	}
	//
	/// <summary>
	/// 食器棚を開ける
	/// </summary>
	public void setCupboardOpen()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj10, "R5V2CupboardDoor" );
		GameSE.instance.PlaySE( "CHEST" );
		gcGameMng.listObj10[iElementNum].uisObj.spriteName = "stg00_bg7_door2";
		// The button keeps the same handler and only its argument changes, which turns one button
		// into an open and close toggle. The collider centre moves from x 200 when closed to x 80
		// when open.
		gcGameMng.listObj10[iElementNum].bmObj.strFuncName = "ctrlCupboard";
		gcGameMng.listObj10[iElementNum].bmObj.strArrArg = new string[] { "0" };
		gcGameMng.listObj10[iElementNum].bcObj.center = new Vector3(80.0f, 20.0f, 0.0f);
	}
	//
	/// <summary>
	/// 食器棚を閉める
	/// </summary>
	public void setCupboardClose()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj10, "R5V2CupboardDoor" );
		GameSE.instance.PlaySE( "CHEST" );
		gcGameMng.listObj10[iElementNum].uisObj.spriteName = "stg00_bg7_door1";
		gcGameMng.listObj10[iElementNum].bmObj.strFuncName = "ctrlCupboard";
		gcGameMng.listObj10[iElementNum].bmObj.strArrArg = new string[] { "1" };
		// This mirrors setCupboardOpen: the first sprite comes back, the argument resets to {"1"}
		// and the collider centre returns to x 200.
		gcGameMng.listObj10[iElementNum].bcObj.center = new Vector3(200.0f, 20.0f, 0.0f);
	}
	//
	/// <summary>
	/// 食器棚を少し開ける
	/// </summary>
	public virtual void setCupboardShake()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj10, "R5V2CupboardDoor" );
		if( gcGameMng.listObj10[iElementNum].twpObj.enabled == false )
		{
			// The position is reset before the tween is enabled, so every shake plays from its
			// start; the enabled check keeps a tap from interrupting a shake that is still
			// running.
			gcGameMng.listObj10[iElementNum].twpObj.ResetToBeginning();
			GameSE.instance.PlaySE( "ChestClose" );
			gcGameMng.listObj10[iElementNum].twpObj.enabled = true;
		}
	}
	//
	/// <summary>
	/// エレベーター扉制御基礎
	/// </summary>
	public virtual void ctrlElevatorDoor()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj7, "R3V1ElevatorDoor" );
		// This uses the same busy check as the room door. The talk that follows uses
		// ctrlMyTalkStart with a single element, so no follow-up handler is set, unlike
		// ctrlRoomDoor.
		if( gcGameMng.listObj7[iElementNum].twpObj.enabled == false )
		{
			gcGameMng.listObj7[iElementNum].twpObj.enabled = true;
			GameSE.instance.PlaySE( "RDClose" );
		}
		//
		ctrlMyTalkStart( new string[] { "51" } );
		gcView.setNonActiveFooterBtn();
	}
	//
	/// <summary>
	/// 風呂製御基礎
	/// </summary>
	public virtual void setBathroomWater()
	{
	}
	//
	/// <summary>
	/// 階段扉制御基礎
	/// </summary>
	public virtual void ctrlStairDoor()
	{
		// ctrlStairDoor and ctrlStairDoorKeyLock have the same body: close the stair door, start
		// self talk 1 and make the footer inactive.
		setStairDoorClose();
		ctrlMyTalkStart( new string[] { "1" } );
		gcView.setNonActiveFooterBtn();
	}
	//
	/// <summary>
	/// 扉を閉める
	/// </summary>
	public void setStairDoorClose()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObj3, "StairDoorLock" );
		if( gcGameMng.listObj3[iElementNum].twpObj.enabled == false )
		{
			gcGameMng.listObj3[iElementNum].twpObj.enabled = true;
			GameSE.instance.PlaySE( "SDClose" );
		}
	}
	//
	/// <summary>
	/// 扉を開ける
	/// ※個別メソッドによる
	/// </summary>
	public void setStairDoorOpen()
	{
	}
	//
	/// <summary>
	/// 階段ドア制御基礎
	/// </summary>
	public virtual void ctrlStairDoorKeyLock()
	{
		// This keeps the same sequence as ctrlStairDoor, so a subclass can override the two
		// handlers separately.
		setStairDoorClose();
		ctrlMyTalkStart( new string[] { "1" } );
		gcView.setNonActiveFooterBtn();
	}
	//
	///////////////////////////////
	//	ずーむ系
	///////////////////////////////
	//
	/// <summary>
	/// ずーむ処理
	/// </summary>
	/// <param name="strArrArg">Indexの0番目にずーむ対象物名称</param>
	public void ctrlZmIn(string[] strArrArg)
	{
		//
		//	ずーむ処理成功失敗フラグ
		//
		bool bZmFlg = false;
		//
		//	記録可能確認
		//
		if( chkZmPossible( strArrArg[0] ) == false ) return;
		//
		//
		//	対象物記録
		//
		switch( strArrArg[0] )
		{
			//
			//	部屋６共通部分
			//
			case "Meter":
				// chkZmPossible has already rejected a null or empty name, a name already in the
				// history and a full history, so each case builds its zoom view at most once per
				// zoom stack.
				bZmFlg = true;
				ctrlZmInMeter();
				break;
			//
			case "MailingMouth":
				bZmFlg = true;
				ctrlZmInMailingMouth();
				break;
			//
			case "Groove":
				bZmFlg = true;
				ctrlZmInGroove();
				break;
			//
			case "DustChute":
				bZmFlg = true;
				ctrlZmInDustChute();
				break;
			//
			case "FireHydrant":
				bZmFlg = true;
				ctrlZmInFireHydrant();
				break;
			//
			case "NumLock":
				bZmFlg = true;
				// In this class ctrlZmStairNumLock does nothing, yet NumLock still counts as a
				// successful zoom, so the sound, the background and the history entry are still
				// added.
				ctrlZmStairNumLock();
				break;
		}
		//
		if( bZmFlg == false )
		{
			// Names outside the shared switch are offered to the subclass; ctrlZmInExtend returns
			// true only if it built a zoom view.
			bZmFlg = ctrlZmInExtend(strArrArg);
		}
		// When neither the switch nor the hook accepted the name, nothing else happens: no sound,
		// no background, no footer change and no history entry.
		if( bZmFlg == false ) return;
		//
		//
		GameSE.instance.PlaySE( "COMMON" );
		//
		//
		//	ずーむオブジェクト格納
		//
		if( gcGameMng.bZm == false )
		{
			gcGameMng.bZm = true;
			// The shared zoom background is created only on the first zoom level; nested zooms
			// reuse it, and ctrlZmOut removes it only when the history empties.
			goZmBg = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/Zm/ZmBg");
			MySystem.MyClass.setParrent(ref goZmBg, ref gcGameMng.goPanel2);
		}
		//
		//
		//	記録
		//
		listZmHistory.Add(strArrArg[0]);
		// The history works as a stack that ctrlZmOut pops. Zooming Meter and then Groove gives
		// [Meter, Groove], and the first ctrlZmOut removes Groove while bZm stays true.
		ctrlFooterBtn();
		gcGameMng.goPanel2.SetActive(true);
	}
	//
	//
	/// <summary>
	/// 独自要素を足したい場合　※共通の対象物に該当しなかったら呼ばれる
	/// </summary>
	public virtual bool ctrlZmInExtend(string[] strArrArg)
	{
		// The default is false, so a name that no override handles is ignored by ctrlZmIn.
		return false;
	}
	public virtual void ctrlZmStairNumLock()
	{
	}
	//
	//
	/// <summary>
	/// ずーむ可能判定
	/// </summary>
	/// <param name="strZmName">ずーむ対象物名称</param>
	/// <returns>bool	戻り　ずーむ可能判定結果</returns>
	public bool chkZmPossible(string strZmName)
	{
		if( strZmName == null ) return false;
		if( strZmName == string.Empty ) return false;
		// A full history refuses further zooms. With an iMaxZmNum of 2, a third nested zoom is
		// refused while two names are recorded, and a maximum of 0 refuses every zoom.
		if( listZmHistory.Count >= ( gcGameMng.iMaxZmNum ) ) return false;
		// A name already in the history is refused, which keeps entries unique; ctrlZmOut's
		// remove-by-value depends on that.
		if( listZmHistory.Contains( strZmName ) ) return false;
		return true;
	}
	//
	/// <summary>
	/// ずーむ処理 -> メーター
	/// </summary>
	public virtual void ctrlZmInMeter()
	{
		// The zoom view goes into listObjZm and under panel 2, the same panel as the zoom
		// background, so ctrlZmOut can clear it with the rest of the zoom state.
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjZm,
			"ZmMeter",										// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Zm/R4V1ZmMeter",		// Prefabパス
			false,											// Color管理 着色する場合Trueをいれる
			false,											// TweenPosition有無
			false,											// TweenAlpha有無
			false,											// BoxCollider有無
			false											// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2);
	}
	//
	/// <summary>
	/// ずーむ処理 -> 郵便口
	/// </summary>
	public virtual void ctrlZmInMailingMouth()
	{
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjZm,
			"ZmMailingMouth",										// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Zm/R4V1ZmMailingMouth",		// Prefabパス
			false,											// Color管理 着色する場合Trueをいれる
			false,											// TweenPosition有無
			false,											// TweenAlpha有無
			false,											// BoxCollider有無
			false											// TweenScale有無
		);
		//
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2);
		//
		//	Mailing格納
		//
		int iElementNum;
		// The prefab's Window child is registered as its own entry so ctrlMailingMouth can find
		// and remove it by name. The new entry is fetched with getListLast, filled in and written
		// back at the last index, so the list holds the name and object that were set.
		iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmMailingMouth");
		gcGameMng.listObjZm.Add(new MyObjDataType());
		MyObjDataType uMOD = MySystem.MyClass.getListLast(ref gcGameMng.listObjZm);
		uMOD.strObjName = "MailingMouthWindow";
		// The prefab must contain a child named Window; if FindChild finds none, reading
		// .gameObject from the null result throws.
		uMOD.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Window").gameObject;
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count-1] = uMOD;
		//
		//	Button.ButtonMessage追加
		//
		gcAppMng.goTmp = gcGameMng.listObjZm[gcGameMng.listObjZm.Count-1].goObj;
		// AppMng's goTmp only serves as the ref argument setBm needs, and it is cleared right
		// afterwards so it keeps no reference to the window.
		MySystem.MyClass.setBm(
			ref gcAppMng.goTmp,
			"ctrlMailingMouth",		// 呼出メソッド名
			EnBtnTarget.MainPanel
			);
		gcAppMng.goTmp = null;
	}
	//
	/// <summary>
	/// ずーむ処理 -> 建物溝
	/// </summary>
	public virtual void ctrlZmInGroove()
	{
		// This target adds only its view and no separately registered child, so nothing else in
		// this class acts on it after the zoom opens.
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjZm,
			"ZmGroove",										// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Zm/ZmGroove",		// Prefabパス
			false,											// Color管理 着色する場合Trueをいれる
			false,											// TweenPosition有無
			false,											// TweenAlpha有無
			false,											// BoxCollider有無
			false											// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2);
	}
	//
	/// <summary>
	/// ずーむ処理 -> ダストシュート
	/// </summary>
	public virtual void ctrlZmInDustChute()
	{
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjZm,
			"ZmDustChute",										// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Zm/R3V1DustChute",		// Prefabパス
			false,											// Color管理 着色する場合Trueをいれる
			false,											// TweenPosition有無
			false,											// TweenAlpha有無
			false,											// BoxCollider有無
			false											// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2);
		//
		//
		//	格納
		//
		int iElementNum;
		// The Door child is registered with its TweenPosition, which setDustChuteDoorClose uses as
		// its busy check; setDustChuteDoorOpen destroys the door instead.
		iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmDustChute");
		gcGameMng.listObjZm.Add(new MyObjDataType());
		MyObjDataType uMOD = MySystem.MyClass.getListLast(ref gcGameMng.listObjZm);
		uMOD.strObjName = "ZmDustChuteDoor";
		uMOD.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Door").gameObject;
		uMOD.twpObj = uMOD.goObj.GetComponent<TweenPosition>();
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count-1] = uMOD;
	}
	//
	/// <summary>
	/// ずーむ処理 -> 消火栓
	/// </summary>
	public virtual void ctrlZmInFireHydrant()
	{
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjZm,
			"ZmFireHydrant",										// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Zm/R3V1ZmFireHydrant",		// Prefabパス
			false,											// Color管理 着色する場合Trueをいれる
			false,											// TweenPosition有無
			false,											// TweenAlpha有無
			false,											// BoxCollider有無
			false											// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjZm, ref gcGameMng.goPanel2);
		//
		//
		//	格納
		//
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum(ref gcGameMng.listObjZm, "ZmFireHydrant");
		gcGameMng.listObjZm.Add(new MyObjDataType());
		MyObjDataType uMOD = MySystem.MyClass.getListLast(ref gcGameMng.listObjZm);
		uMOD.strObjName = "ZmFireHydrantDoor";
		uMOD.goObj = gcGameMng.listObjZm[iElementNum].goObj.transform.FindChild("Door").gameObject;
		// The collider, sprite and tween are all registered, because opening swaps the sprite and
		// turns off the collider while closing plays the tween.
		uMOD.bcObj = uMOD.goObj.GetComponent<BoxCollider>();
		uMOD.uisObj = uMOD.goObj.GetComponent<UISprite>();
		uMOD.twpObj = uMOD.goObj.GetComponent<TweenPosition>();
		gcGameMng.listObjZm[gcGameMng.listObjZm.Count-1] = uMOD;
	}
	//
	//
	/// <summary>
	/// ずーむ解除
	/// </summary>
	public void ctrlZmOut()
	{
		GameSE.instance.PlaySE( "COMMON" );
		//
		//	オブジェクト破棄
		//
		MySystem.MyClass.setDestroyTargetTag("ZmObj");
		ctrlZmOutExtend();
		//
		//
		//	履歴取出
		//
		int iListCount = listZmHistory.Count;
		// The top entry is read as the last element and removed by value; because chkZmPossible
		// keeps names unique, this deletes that same top entry. At least one zoom must be
		// recorded, since an empty history makes the index -1.
		string strListHistory = listZmHistory[iListCount-1];
		listZmHistory.Remove(strListHistory);
		//
		//
		//	ズーム状態解消
		//
		if( 0 < listZmHistory.Count ) {}
		else
		{
			// The zoom state is torn down only when the stack empties: the flag goes off, the
			// background is destroyed, listObjZm is cleared and panel 2 is hidden.
			gcGameMng.bZm = false;
			Destroy(goZmBg);
			goZmBg = null;
			//
			//	リスト削除
			//
			gcGameMng.listObjZm.Clear();
			gcGameMng.goPanel2.SetActive(false);
		}
		//
		//
		//	フッターボタン
		//
		ctrlFooterBtn();
		// The unload runs after the tagged zoom objects are destroyed, so their assets can be
		// released.
		Resources.UnloadUnusedAssets();
	}
	//
	/// <summary>
	/// ずーむ解除時の独自要素を足したい場合
	/// </summary>
	public virtual void ctrlZmOutExtend()
	{
	}
	//
	/// <summary>
	/// 郵便うけ処理
	/// </summary>
	public virtual void ctrlMailingMouth()
	{
		int iElementNum;
		// The window is destroyed and its entry removed, so once the mailing mouth has been
		// handled it has no window left to tap.
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjZm, "MailingMouthWindow" );
		GameSE.instance.PlaySE( "POST" );
		Destroy( gcGameMng.listObjZm[iElementNum].goObj );
		gcGameMng.listObjZm.RemoveAt( iElementNum );
	}
	//
	/// <summary>
	/// ダストシュート処理
	/// </summary>
	public virtual void ctrlDustChuteDoor()
	{
		setDustChuteDoorOpen();
	}
	//
	/// <summary>
	/// ダストシュート処理 　※扉を開ける
	/// </summary>
	public virtual void setDustChuteDoorOpen()
	{
		int iElementNum;
		// The door is destroyed and removed from listObjZm, so setDustChuteDoorClose cannot find
		// it after this.
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjZm, "ZmDustChuteDoor" );
		GameSE.instance.PlaySE( "DustChute" );
		Destroy( gcGameMng.listObjZm[iElementNum].goObj );
		gcGameMng.listObjZm.RemoveAt( iElementNum );
	}
	//
	/// <summary>
	/// ダストシュート処理 　※扉を閉める
	/// </summary>
	public virtual void setDustChuteDoorClose()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjZm, "ZmDustChuteDoor" );
		if( gcGameMng.listObjZm[iElementNum].twpObj.enabled == false )
		{
			gcGameMng.listObjZm[iElementNum].twpObj.enabled = true;
			GameSE.instance.PlaySE( "RDClose" );
		}
	}
	//
	/// <summary>
	/// 消火栓処理
	/// </summary>
	public virtual void ctrlFireHydrantDoor()
	{
		setFireHydrantDoorOpen();
	}
	//
	/// <summary>
	/// 消火栓処理 ※扉を開ける
	/// </summary>
	public virtual void setFireHydrantDoorOpen()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjZm, "ZmFireHydrantDoor" );
		GameSE.instance.PlaySE( "FireHydrant" );
		//
		gcGameMng.listObjZm[iElementNum].uisObj.spriteName = "stg00_bg5_zoom_syouka_door2";
		// Unlike the dust chute, the hydrant door stays in the list; its sprite changes and its
		// collider is turned off so it can't be tapped again.
		gcGameMng.listObjZm[iElementNum].bcObj.enabled = false;
	}
	//
	/// <summary>
	/// 消火栓処理 　※扉を閉める
	/// </summary>
	public virtual void setFireHydrantDoorClose()
	{
		int iElementNum;
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjZm, "ZmFireHydrantDoor" );
		// This uses the same busy check as the other doors: the close tween and its sound start
		// only while the tween is disabled.
		if( gcGameMng.listObjZm[iElementNum].twpObj.enabled == false )
		{
			gcGameMng.listObjZm[iElementNum].twpObj.enabled = true;
			GameSE.instance.PlaySE( "RDClose" );
		}
	}
	//
	///////////////////////////////
	//	アイテム系
	///////////////////////////////
	//
	/// <summary>
	/// アイテム取得制御
	/// </summary>
	/// <param name="strArrArg">Indexの0番目に対象物名称。</param>
	/// <returns>bool	戻り　アイテム取得可能判定結果</returns>
	public bool getItem(string[] strArrArg)
	{
		int iItemNo = gcItem.getItemNo();
		// An item number of 9999 from getItemNo means nothing can be taken. The method returns
		// false before any footer, panel or sound change.
		if( iItemNo == 9999 ) return false;
		//
		gcView.setNonActiveFooterBtn();
		// The zoom item background is placed on panel 3 before the subclass builds the item view
		// in getItemExtends, and the pickup sound plays after that view is built.
		setZmItemBg();
		gcGameMng.goPanel3.SetActive(true);
		//
		//	アイテム取得処理
		//
		getItemExtends( iItemNo, strArrArg );
		//
		GameSE.instance.PlaySE( "ItemGet" );
		//
		//	処理成功判定へ
		return true;
	}
	//
	/// <summary>
	/// アイテム取得処理
	/// </summary>
	public virtual void getItemExtends( int iItemNo, string[] strArrArg )
	{
	}
	//
	/// <summary>
	/// ずーむアイテム背景格納処理
	/// </summary>
	public void setZmItemBg()
	{
		if( gcGameMng.bZmItem == false )
		{
			gcGameMng.bZmItem = true;
			goZmItemBg = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemBg");
			MySystem.MyClass.setParrent(ref goZmItemBg, ref gcGameMng.goPanel3);
			// While a zoom is open, its background is hidden rather than destroyed; ctrlZmItemEnd
			// later replaces it with a fresh one.
			if( gcGameMng.bZm == true ) goZmBg.SetActive(false);
		}
	}
	//
	/// <summary>
	/// ずーむアイテム背景解除処理
	/// </summary>
	public void ctrlZmItemEnd()
	{
		gcGameMng.bZmItem = false;
		// Item views are removed by the ZmItemObj tag, so objects created in getItemExtends or
		// setItemChoiceZm are only cleared here if they carry that tag.
		MySystem.MyClass.setDestroyTargetTag("ZmItemObj");
		Destroy( goZmItemBg );
		goZmItemBg = null;
		Resources.UnloadUnusedAssets();
		//
		if( gcGameMng.bZm == true )
		{
			// If zoom is still active, the old zoom background is replaced by a fresh one on
			// panel 2, and the field is pointed at it.
			Destroy( goZmBg );
			goZmBg = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/Zm/ZmBg");
			MySystem.MyClass.setParrent(ref goZmBg, ref gcGameMng.goPanel2);
		}
		//
		ctrlFooterBtn();
	}
	//
	//
	/// <summary>
	/// アイテム選択処理
	/// </summary>
	/// <param name="strArrArg">Indexの0番目に対象物名称。</param>
	public void ctrlIIChoice(string[] strArrArg)
	{
		GameSE.instance.PlaySE( "ItemChoice" );
		// The button argument is an index into SArr_IIDataType, parsed with int.Parse.
		int iIIArrNum = int.Parse( strArrArg[0] );
		//
		if( gcItem.SArr_IIDataType[iIIArrNum].bChoice == false )
		{
			//	選択していない状態の場合
			//	選択判定Max状態
			if( gcGameMng.iMaxItemChoiceNum <= gcItem.getItemChoiceNum() )
			{
				// When the number of selected items already reaches iMaxItemChoiceNum, every
				// selection is cleared first. With a limit of 1, tapping a second item moves the
				// selection to it instead of adding it.
				ctrlIIChoiceAllOff();
			}
			//	選択してないアイテムをタップし、アイテムフラグをTrueに変える
			gcItem.SArr_IIDataType[iIIArrNum].bChoice = true;
			//	タップさせたアイテム主体配下にある背景を表示させる
			gcItem.SArr_IIDataType[iIIArrNum].goIIChoiceBg.SetActive(true);
		}
		else
		{
			// A second tap on an already selected item opens its zoom view when none is shown. If
			// the zoom item view is already shown, the tap deselects the item and closes the view.
			if( gcGameMng.bZmItem == false )
			{
				//	ずーむアイテム出てない時かつ、すでに選択されたアイテムをタップした場合
				if( gcItem.SArr_IIDataType[iIIArrNum].bChoice == false )
				{
					ctrlIIChoiceAllOff();
					ctrlIIChoice( strArrArg );
				}
				else
				{
					gcView.setNonActiveFooterBtn();
					// The subclass builds the item's zoom view before setZmItemBg places the
					// background.
					setItemChoiceZm( strArrArg );
					setZmItemBg();
				}
			}
			else
			{
				//	ずーむアイテム出てる状態の場合
				//	もう一度タップされたアイテムをタップし、アイテムフラグをFalseに変える
				gcItem.SArr_IIDataType[iIIArrNum].bChoice = false;
				//	ずーむアイテム背景を消す
				ctrlZmItemEnd();
				//	タップさせたアイテム主体配下にある背景を消す
				gcItem.SArr_IIDataType[iIIArrNum].goIIChoiceBg.SetActive(false);
			}
		}
	}
	//
	/// <summary>
	/// アイテム選択時、ずーむを出す処理
	/// </summary>
	/// <param name="strArrArg">Indexの0番目に対象物名称。</param>
	public virtual void setItemChoiceZm(string[] strArrArg)
	{
	}
	//
	/// <summary>
	/// 選択状態解除処理
	/// </summary>
	public void ctrlIIChoiceAllOff()
	{
		// Every slot is cleared, so each slot's goIIChoiceBg must be set. The zoom item view is
		// then closed even if none was shown.
		for( int i = 0; gcItem.SArr_IIDataType.Length > i; i++ )
		{
			gcItem.SArr_IIDataType[i].goIIChoiceBg.SetActive( false );
			gcItem.SArr_IIDataType[i].bChoice = false;
		}
		//
		ctrlZmItemEnd();
	}
	//
	///////////////////////////////
	//	キャラ系
	///////////////////////////////
	//
	/// <summary>
	/// キャラ立ち絵格納＋タグ情報格納
	/// </summary>
	/// <param name="iCharaNum">キャラ番号</param>
	/// <param name="iTalkNo">キャラ発言番号</param>
	public void ctrlStandChara( int iCharaNum, int iTalkNo, Vector3 v3Scale, Vector3 v3Pos )
	{
		// Panel 4 is hidden while the stand picture is set up and shown afterwards, so it ends up
		// active even if it was inactive before the call.
		gcGameMng.goPanel4.SetActive(false);
		gcTalk.setStandChara(iCharaNum, iTalkNo, v3Scale, v3Pos);
		gcGameMng.goPanel4.SetActive(true);
	}
	//
	/// <summary>
	/// キャラ会話アイテムタップ
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlStandTalkTap( string[] strArrArg )
	{
		//	SE
		GameSE.instance.PlaySE( "COMMON" );
		//
		gcTalk.setStandCharaTap();
		// The coroutine is started by name with one argument, so the parsed talk number reaches
		// scStandTalk; the 0.6 s wait there keeps the stand picture visible after the tap.
		StartCoroutine( "scStandTalk", int.Parse( strArrArg[0] ) );		// 該当会話番号を呼び出し側に渡す
	}
	//
	/// <summary>
	/// キャラ会話アイテムタップ内コルーチン
	/// </summary>
	/// <param name="iTalkNo">キャラ発言番号</param>
	private System.Collections.IEnumerator scStandTalk( int iTalkNo )
	{
		yield return new WaitForSeconds( 0.6f );
		gcTalk.destroyStandChara();
		// The subclass flag is set after the stand picture is removed and before the talk starts,
		// so the talk already runs with the flag set.
		setStandFlg( iTalkNo );
		gcView.setNonActiveFooterBtn();
		ctrlCharaTalkStart( new string[] { iTalkNo.ToString() } );
	}
	//
	/// <summary>
	/// キャラ会話選択フラグ制御
	/// </summary>
	/// <param name="iTalkNo">キャラ発言番号</param>
	public virtual void setStandFlg( int iTalkNo )
	{
	}
	//
	/// <summary>
	/// キャラ会話開始
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlCharaTalkStart( string[] strArrArg )
	{
		gcGameMng.goPanel7.SetActive(false);
		//
		//	CharaTalkNo格納処理
		//
		if( iCharaTalkNo == 0 )
		{
			// Talk data is loaded only when no talk is running, which is signalled by iCharaTalkNo
			// being 0; chained talks reuse the loaded data. Because 0 means no talk, a talk number
			// of 0 would make the next start load the data again.
			gcTalk.setCharaTalkData();
		}
		//
		iCharaTalkNo = int.Parse( strArrArg[0] );
		// Panel 7 stays hidden while the talk content is set and is shown only afterwards.
		gcTalk.setCharaTalk( iCharaTalkNo );
		//
		gcGameMng.goPanel7.SetActive(true);
		//
		//	独自要素
		//
		setCharaTalkExtends();
	}
	//
	/// <summary>
	/// キャラ会話
	/// </summary>
	public virtual void setCharaTalkExtends()
	{
	}
	//
	/// <summary>
	/// キャラ会話終了
	/// </summary>
	public void ctrlCharaTalkEnd()
	{
		//	使用ずみキャラ立ち絵削除
		gcTalk.setCharaTalkEnd();
		//
		//	CharaTalkNo削除処理
		//
		iCharaTalkNo = 0;
		// iCharaTalkNo goes back to 0, so the next ctrlCharaTalkStart or ctrlCharaTalkOnlyStart
		// loads its talk data again.
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);
		//
		//	独自要素
		//
		setCharaTalkEndExtends();
	}
	//
	/// <summary>
	/// キャラ会話終了
	/// </summary>
	public virtual void setCharaTalkEndExtends()
	{
	}
	//
	/// <summary>
	/// キャラ会話（ひとり）開始
	/// </summary>
	public void ctrlCharaTalkOnlyStart( string[] strArrArg )
	{
		gcGameMng.goPanel7.SetActive(false);
		//
		//
		//	CharaTalkNo格納処理
		//
		if( iCharaTalkNo == 0 )
		{
			// Any second element, whatever its value, switches the load flag to true: {"3"} loads
			// with false and {"3","x"} with true.
			if( strArrArg.Length < 2 ) gcTalk.setCharaTalkOnlyData( false );
			else gcTalk.setCharaTalkOnlyData( true );
		}
		//
		iCharaTalkNo = int.Parse( strArrArg[0] );
		gcTalk.setCharaTalkOnly( iCharaTalkNo );
		//
		gcGameMng.goPanel7.SetActive(true);
		//
		//	独自要素
		//
		setCharaTalkOnlyExtends();
	}
	//
	/// <summary>
	/// キャラ会話（ひとり）開始時
	/// </summary>
	public virtual void setCharaTalkOnlyExtends()
	{
	}
	//
	/// <summary>
	/// キャラ会話終了
	/// </summary>
	public void ctrlCharaTalkEndOnly()
	{
		//	使用ずみキャラ立ち絵削除
		gcTalk.setCharaTalkOnlyEnd();
		//
		//	CharaTalkNo削除処理
		//
		iCharaTalkNo = 0;
		// This follows ctrlCharaTalkEnd, but ends the talk through setCharaTalkOnlyEnd and calls
		// the single-talk end hook.
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);
		//
		//	独自要素
		//
		setCharaTalkOnlyEndExtends();
	}
	//
	/// <summary>
	/// キャラ会話（ひとり）終了
	/// </summary>
	public virtual void setCharaTalkOnlyEndExtends()
	{
	}
	//
	///////////////////////////////
	//	キャラ会話系　※自身の発言
	///////////////////////////////
	//
	/// <summary>
	/// 自身の会話開始
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkStart( string[] strArrArg )
	{
		string sTapBtnStr = null;	// 会話終了後にタップさせるボタンを変数に格納
		int iNo = int.Parse( strArrArg[0] );
		// The optional second element names the button handler that runs when the talk is tapped
		// through. {"5","ctrlMyTalkEndMemoryCard"} from getMemoryCard makes that method end talk
		// 5; with one element, null is passed.
		if( 1 < strArrArg.Length ) sTapBtnStr = strArrArg[1];
		//
		gcGameMng.goPanel7.SetActive(false);
		// Self talk data is reloaded on every call, unlike character talk, which keeps its data
		// while iCharaTalkNo is non-zero.
		gcTalk.setMyTalkData();
		gcTalk.setMyTalk( iNo );
		gcTalk.setMyTalkTapBtn(sTapBtnStr);
		gcGameMng.goPanel7.SetActive(true);
	}
	//
	/// <summary>
	/// 自身の会話終了後、会話開始
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkEndStart( string[] strArrArg )
	{
		// Ending the current talk first also rebuilds the footer, hides panel 7 and runs
		// ctrlMyTalkEndExtends before the next talk is set up the way ctrlMyTalkStart does it.
		ctrlMyTalkEnd();
		//
		string sTapBtnStr = null;	// 会話終了後にタップさせるボタンを変数に格納
		int iNo = int.Parse( strArrArg[0] );
		if( 1 < strArrArg.Length ) sTapBtnStr = strArrArg[1];
		//
		gcGameMng.goPanel7.SetActive(false);
		gcTalk.setMyTalkData();
		gcTalk.setMyTalk( iNo );
		gcTalk.setMyTalkTapBtn(sTapBtnStr);
		gcGameMng.goPanel7.SetActive(true);
	}
	//
	/// <summary>
	/// 自身の会話開始２
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkStart2( string[] strArrArg )
	{
		ctrlMyTalkEnd();
		//
		string sTapBtnStr = null;	// 会話終了後にタップさせるボタンを変数に格納
		int iNo = int.Parse( strArrArg[0] );
		//
		gcGameMng.goPanel7.SetActive(false);
		gcTalk.setMyTalkData();
		gcTalk.setMyTalk( iNo );
		// The second element is required here and must be numeric; it goes to setMyTalkTapBtnNext
		// instead of naming a handler, so {"1"} alone throws.
		gcTalk.setMyTalkTapBtnNext( int.Parse( strArrArg[1] ) );
		gcGameMng.goPanel7.SetActive(true);
	}
	//
	/// <summary>
	/// 自身の会話終了
	/// </summary>
	public void ctrlMyTalkEnd()
	{
		//	使用ずみキャラ立ち絵削除
		gcTalk.setMyTalkEnd();
		//
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);
		//
		//	独自要素
		//
		ctrlMyTalkEndExtends();
	}
	/// <summary>
	/// The hook runs after the footer is rebuilt and panel 7 is hidden.
	/// </summary>
	public virtual void ctrlMyTalkEndExtends()
	{
	}
	//
	/// <summary>
	/// ずーむ時の自身の会話終了
	/// </summary>
	public void ctrlMyTalkEndZm()
	{
		//	使用ずみキャラ立ち絵削除
		gcTalk.setMyTalkEnd();
		//
		ctrlFooterBtn();
		// This does the same as ctrlMyTalkEnd but skips ctrlMyTalkEndExtends.
		gcGameMng.goPanel7.SetActive(false);
	}
	//
	/// <summary>
	/// ずーむアイテム時の自身の会話終了
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkEndZmItem( string[] strArrArg )
	{
		//	使用ずみキャラ立ち絵削除
		gcTalk.setMyTalkEnd();
		//
		ctrlIIChoiceAllOff();
		// Ending this talk also clears every item selection and closes the zoom item view through
		// ctrlIIChoiceAllOff.
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);
	}
	//
	/// <summary>
	/// メモリーカード取得時の自身の会話終了
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkEndMemoryCard( string[] strArrArg )
	{
		//
		//	使用ずみキャラ立ち絵削除
		gcTalk.setMyTalkEnd();
		//	メモリーカードアイテムBG削除
		ctrlZmItemEnd();
		// The footer is rebuilt before the card icon below is placed on panel 6.
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);

		//
		//	メモリーカードゲット表示格納
		//
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/MemoryGetText");
		// The "memory get" text goes on panel 8, and goTmp is cleared once it is parented.
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel8);
		gcAppMng.goTmp = null;

		//	ずーむアイテム表示
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/MemoryCard");
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel6, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(-267.0f, -90.0f, 0.0f));
		// The card icon sits on panel 6 at (-267, -90) with unit scale, and its button calls
		// ZmMemoryCard with no arguments, so tapping it reopens the card view with the
		// already-taken ending.
		MySystem.MyClass.setBm(ref gcAppMng.goTmp, "ZmMemoryCard", EnBtnTarget.MainPanel, new string[] {});
		gcAppMng.goTmp = null;
	}
	//
	/// <summary>
	/// メモリーカード未取得の画面から取得済の画面が出てきた時の会話終了
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void ctrlMyTalkEndMemoryCardAlready( string[] strArrArg )
	{
		//
		//	使用ずみキャラ立ち絵削除
		gcTalk.setMyTalkEnd();
		//	メモリーカードアイテムBG削除
		ctrlZmItemEnd();
		// This ends the talk like ctrlMyTalkEndMemoryCard but places no text or icon, because the
		// card was already taken.
		ctrlFooterBtn();
		gcGameMng.goPanel7.SetActive(false);
	}
	//
	/// <summary>
	/// メモリーカード取得
	/// </summary>
	/// <param name="strArrArg">関数引数　要素配列取出用</param>
	public void getMemoryCard( string[] strArrArg )
	{
		GameSE.instance.PlaySE( "COMMON" );
		// The card number is saved through PPMng before any view is built, so the gallery state is
		// stored even if the later display steps fail.
		int iCardNo = int.Parse( strArrArg[0] );
		//
		//	PlayerPrefs処理
		gcPPMng.setPPGalleryState( iCardNo );
		//
		//
		//	ずーむアイテムBG格納
		gcView.setNonActiveFooterBtn();
		setZmItemBg();
		gcGameMng.goPanel3.SetActive(true);
		//
		//	ずーむアイテム表示格納
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemMemoryCard");
		// The card view goes on panel 3 alongside the zoom item background.
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3);
		gcAppMng.goTmp = null;
		//
		//	メモリーカード取得
		ctrlMyTalkStart( new string[] { "5", "ctrlMyTalkEndMemoryCard" } );
		//
		//	独自メソッド対応
		getMemoryCardExtends();
	}
	//
	/// <summary>
	/// メモリーカード取得時に特定メソッド
	/// </summary>
	public virtual void getMemoryCardExtends()
	{
	}
	//
	/// <summary>
	/// ずーむメモリーカード取得済会話
	/// </summary>
	public void ZmMemoryCard()
	{
		// This repeats getMemoryCard's display without saving the card or calling the subclass
		// hook, and its talk ends with ctrlMyTalkEndMemoryCardAlready.
		GameSE.instance.PlaySE( "COMMON" );
		//
		//	ずーむアイテムBG格納
		gcView.setNonActiveFooterBtn();
		setZmItemBg();
		gcGameMng.goPanel3.SetActive(true);
		//
		//	ずーむアイテム表示格納
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/ZmItem/ZmItemMemoryCard");
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel3);
		gcAppMng.goTmp = null;
		//
		//	メモリーカード取得
		ctrlMyTalkStart( new string[] { "5", "ctrlMyTalkEndMemoryCardAlready" } );
	}
	//
	/// <summary>
	/// ステージのタグクリア数チェック
	/// </summary>
	public void setGameClearDisplay()
	{
		//	ゲームクリア判定と次ステージOpen判定
		if( gcAppMng.iPPClearStgNum < gcAppMng.iPPPlayingStgNum )
		{
			// The cleared stage number only moves forward; replaying stage 2 after stage 4 is
			// cleared leaves it at 4.
			gcPPMng.setPPClearStgNum( gcAppMng.iPPPlayingStgNum );
		}
		goGameClearFade = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
		twaGameClearFade = goGameClearFade.GetComponent<TweenAlpha>();
		MySystem.MyClass.setParrent(ref goGameClearFade, ref gcGameMng.goPanel8);
		// The fade tween is enabled once it is parented under panel 8, and the clear view follows
		// 1.1 s later in scGameClearDisplay.
		twaGameClearFade.enabled = true;
		gcAdsMng.setImIconView(true);
		//
		StartCoroutine( "scGameClearDisplay" );								// ゲームクリア表示内コルーチン
	}
	//
	/// <summary>
	/// ゲームクリア表示内コルーチン
	/// </summary>
	private System.Collections.IEnumerator scGameClearDisplay()
	{
		yield return new WaitForSeconds( 1.1f );
		chgBgm( "clear" );
		// The subclass release hook runs before unused assets are unloaded, so whatever it lets go
		// of can be freed in the same pass.
		memReleasePE();
		Resources.UnloadUnusedAssets();
		//	インタースティシャル広告表示
		gcAdsMng.AdInterstitial();
		//
		goGameClear = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameClear");
		// goGameClear goes under panel 8, where the fade sits as well.
		MySystem.MyClass.setParrent(ref goGameClear, ref gcGameMng.goPanel8);
	}
	//
	/// <summary>
	/// 特定メモリー開放呼出
	/// </summary>
	public virtual void memReleasePE()
	{
	}
	//
	/// <summary>
	/// ゲームクリア遷移処理
	/// </summary>
	public void NextStage()
	{
		// Objects tagged DestroySceneChange and GameMng's held memory are released before the next
		// stage number is checked and the load scene starts.
		MySystem.MyClass.setDestroyTargetTag("DestroySceneChange");
		gcGameMng.memRelease();
		Resources.UnloadUnusedAssets();
		// The next stage is the playing stage plus one; stage 3 leads to stage 4.
		gcAppMng.chkStgNo( gcAppMng.iPPPlayingStgNum + 1 );		// 次の部屋実行時にPlayerPrefs書き換え
		gcAppMng.strMoveSceneName = "GameScene";				// ロード後遷移先指定
		Application.LoadLevel( "LoadScene" );
	}
	//
	/// <summary>
	/// BGM切り替え処理
	/// </summary>
	public void chgBgm( string strBgm )
	{
		// An AudioSource must be on this GameObject. Resources.Load returns null for a missing
		// clip and the as-cast keeps it null, so an unknown name leaves the source with no clip.
		AudioSource bgm = gameObject.GetComponent<AudioSource> ();
		bgm.clip = Resources.Load ("Audio/" + strBgm) as AudioClip;
		bgm.Play ();
	}
	//
	///////////////////////////////
	//	汎用関数
	///////////////////////////////
	//
	/// <summary>
	/// 血エフェクト表示
	/// </summary>
	public virtual void setBloodEffect( ref GameObject goPanel, bool bOn = false, string strType = null )
	{
		// The blood view is parented under whichever panel the caller passes by ref.
		MySystem.MyClass.addMODT(
			ref gcGameMng.listObjBlood,
			"Blood",									// オブジェクト名
			gcGameMng.strPrefabPathCommon + "Common/Blood",	// Prefabパス
			false,										// Color管理 着色する場合Trueをいれる
			false,										// TweenPosition有無
			false,										// TweenAlpha有無
			false,										// BoxCollider有無
			false										// TweenScale有無
		);
		//
		//
		//	親子付け
		//
		MySystem.MyClass.setParrent(ref gcGameMng.listObjBlood, ref goPanel);
		int iElementNum;
		// The root entry is found by name so its children can be registered as separate named
		// entries below.
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "Blood" );
		//
		//	コマオブジェクト格納
		//
		gcGameMng.listObjBlood.Add(new MyObjDataType());
		MyObjDataType uMOD = MySystem.MyClass.getListLast(ref gcGameMng.listObjBlood);
		uMOD.strObjName = "All";
		uMOD.goObj = gcGameMng.listObjBlood[iElementNum].goObj.transform.FindChild(uMOD.strObjName).gameObject;
		gcGameMng.listObjBlood[gcGameMng.listObjBlood.Count-1] = uMOD;
		//
		for( int i = 1; 7 >= i; i++ )
		{
			// With i running from 1 to 7, seven child entries are added, so each call grows
			// listObjBlood by nine: the root, All, and Blood1 to Blood7.
			gcGameMng.listObjBlood.Add(new MyObjDataType());
			uMOD = MySystem.MyClass.getListLast(ref gcGameMng.listObjBlood);
			uMOD.strObjName = "Blood" + i.ToString();
			uMOD.goObj = gcGameMng.listObjBlood[iElementNum].goObj.transform.FindChild(uMOD.strObjName).gameObject;
			gcGameMng.listObjBlood[gcGameMng.listObjBlood.Count-1] = uMOD;
		}
		//
		//	SE
		GameSE.instance.PlaySE( "Zan" );
		//
		iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "Blood1" );
		// Blood1 is shown at once and the rest are left to a coroutine. A strType of "Prologue"
		// picks scBloodEffectPrologue; any other value, null included, runs scBloodEffect with
		// bOn.
		gcGameMng.listObjBlood[iElementNum].goObj.SetActive(true);
		//
		//	プロローグかどうかコルーチン決定
		if( strType == "Prologue" ) StartCoroutine( "scBloodEffectPrologue" );
		else StartCoroutine( "scBloodEffect", bOn );
	}
	//
	/// <summary>
	/// 血エフェクト表示　※コルーチン
	/// </summary>
	private System.Collections.IEnumerator scBloodEffect( bool bOn )
	{
		// Blood2 to Blood7 appear 0.1 s apart, each with its own sound. With the flicker below and
		// the final step, the effect lasts about 1.1 s when bOn is true.
		for( int i = 2; 7 >= i; i++ )
		{
			yield return new WaitForSeconds( 0.1f );
			//	SE
			GameSE.instance.PlaySE( "Zan" );
			int iElementNum;
			iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "Blood" + i.ToString() );
			gcGameMng.listObjBlood[iElementNum].goObj.SetActive(true);
		}
		//	SE
		GameSE.instance.PlaySE( "Zan" );
		//
		//	コマ落ちエフェクト
		for( int i = 0; 2 > i; i++ )
		{
			// All flashes twice, 0.1 s on and 0.1 s off each time, and ends hidden.
			int iElementNum;
			yield return new WaitForSeconds( 0.1f );
			iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "All" );
			gcGameMng.listObjBlood[iElementNum].goObj.SetActive(true);
			yield return new WaitForSeconds( 0.1f );
			gcGameMng.listObjBlood[iElementNum].goObj.SetActive(false);
		}
		//
		if( bOn )		// 血塗りエフェクトを出したまま
		{
			// When bOn is true, All is shown once more and left on.
			yield return new WaitForSeconds( 0.1f );
			int iElementNum;
			iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "All" );
			gcGameMng.listObjBlood[iElementNum].goObj.SetActive(true);
		}
	}
	//
	/// <summary>
	/// 血エフェクト　※プロローグのコルーチン
	/// </summary>
	private System.Collections.IEnumerator scBloodEffectPrologue()
	{
		// The prologue variant reveals the same Blood2 to Blood7 sequence but skips the flicker.
		for( int i = 2; 7 >= i; i++ )
		{
			yield return new WaitForSeconds( 0.1f );
			//	SE
			GameSE.instance.PlaySE( "Zan" );
			int iElementNum;
			iElementNum = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "Blood" + i.ToString() );
			gcGameMng.listObjBlood[iElementNum].goObj.SetActive(true);
		}
		//
		yield return new WaitForSeconds( 0.1f );
		//	SE
		GameSE.instance.PlaySE( "Zan" );
		int iElementNum2;
		iElementNum2 = MySystem.MyClass.getMODTTargetNum( ref gcGameMng.listObjBlood, "All" );
		// All is left on at the end, as with bOn in scBloodEffect.
		gcGameMng.listObjBlood[iElementNum2].goObj.SetActive(true);
	}
	//
	/// <summary>
	/// 血エフェクト破棄
	/// </summary>
	public void destroyBlood()
	{
		// Every entry's object is destroyed, including the children that sit under the root.
		for( int i = 0; i < gcGameMng.listObjBlood.Count; i++ )
		{
			Destroy( gcGameMng.listObjBlood[i].goObj );
        }
		// The list is replaced with a new empty one rather than cleared, so another setBloodEffect
		// call starts again from the root entry.
		gcGameMng.listObjBlood = new System.Collections.Generic.List<MyObjDataType>();
		Resources.UnloadUnusedAssets();
    }
	//
	/// <summary>
	/// バットエンド表示
	/// </summary>
	public virtual void ctrlBadEndDisplay( float fPlusWaitTime = 0.0f )
	{
		// The coroutine is started by name with one argument; the extra wait is added before the
		// 1.1 s fade wait.
		StartCoroutine( "scBadEndDisplay", fPlusWaitTime );
	}
	//
	/// <summary>
	/// バットエンド表示　※コルーチン
	/// </summary>
	private System.Collections.IEnumerator scBadEndDisplay( float fPlusWaitTime )
	{
		//
		yield return new WaitForSeconds( fPlusWaitTime );
		//
		gcGameMng.goAllNone.SetActive(true);
		// goAllNone is turned on for the whole sequence and turned off only after the game-over
		// view is placed.
		setFadeInOut();
		gcAdsMng.setImIconView(true);
		//
		yield return new WaitForSeconds( 1.1f );
		//		
		chgBgm( "gameover" );
		// Objects tagged DestroySceneChange are removed before the game-over view is created, so
		// the view is not caught by that destroy.
		MySystem.MyClass.setDestroyTargetTag("DestroySceneChange");
		Resources.UnloadUnusedAssets();
		//
		goGameClear = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameOver");
		// The game-over view is stored in goGameClear, the same field the clear screen uses.
		MySystem.MyClass.setParrent(ref goGameClear, ref gcGameMng.goPanel8);
		//
		gcGameMng.goAllNone.SetActive(false);
	}
	//
	/// <summary>
	/// フェイドイン・フェイドアウト用作成
	/// </summary>
	public virtual void setFadeInOut()
	{
		// Any existing fade is destroyed first, so only one fade object is referenced at a time.
		if( goGameClearFade != null ) destroyFadeInOut();
		goGameClearFade = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/GameClearFadeInOut");
		MySystem.MyClass.setParrent(ref goGameClearFade, ref gcGameMng.goPanel8);
	}
	//
	/// <summary>
	/// フェイドイン・フェイドアウト破棄
	/// </summary>
	public void destroyFadeInOut()
	{
		// The field is cleared so setFadeInOut's null check sees that no fade exists.
		Destroy( goGameClearFade );
		goGameClearFade = null;
	}
	//
	/// <summary>
	/// 幽霊カットイン表示
	/// </summary>
	public virtual void setDeadCutIn( string strPrefabPath )
	{
		GameSE.instance.PlaySE( "DeadLook" );
		// The sound plays at once, and the coroutine shows the cut-in prefab one second later.
		StartCoroutine( "scDeadCutIn", strPrefabPath );
	}
	//
	/// <summary>
	/// 幽霊カットイン表示　※コルーチン
	/// </summary>
	private System.Collections.IEnumerator scDeadCutIn( string strPrefabPath )
	{
		//
		yield return new WaitForSeconds( 1.0f );
		//
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(strPrefabPath);
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel4);
		gcAppMng.goTmp = null;
		//
		gcGameMng.goPanel4.SetActive(true);
		// Panel 4 and goAllNone are both turned on after the cut-in is placed; this coroutine
		// never turns them off.
		gcGameMng.goAllNone.SetActive(true);
	}
	//
	/// <summary>
	/// 幽霊出現処理
	/// </summary>
	public void ctrlEncountYuureiStart()
	{
		// goAllNone stays on until ctrlEncountYuureiEnd turns it off.
		gcGameMng.goAllNone.SetActive( true );
		gcAppMng.goTmp = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/EncountYuurei");
		// The encounter object goes under panel 1, and goTmp is cleared once it is parented.
		MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcGameMng.goPanel1);
		gcAppMng.goTmp = null;
	}
	//
	/// <summary>
	/// 幽霊出現処理　※幽霊出現メソッド側終了フラグ
	/// </summary>
	public void ctrlEncountYuureiEnd()
	{
		// This is the only step here that undoes ctrlEncountYuureiStart.
		gcGameMng.goAllNone.SetActive( false );
	}
	///////////////////////////////
	//	終了時の破棄率関連
	///////////////////////////////
	//
	/// <summary>
	/// 共通メモリー開放
	/// </summary>
	public void memReleaseStgBase()
	{
		// Only the fields are cleared and no objects are destroyed. Afterwards, any method that
		// goes through gcGameMng, gcTalk, gcPPMng or gcAdsMng throws until StgBaseAwake runs
		// again.
		goTitle = null;
		goGameClearFade = null;
		twaGameClearFade = null;
		goGameClear = null;
		gcAdsMng = null;
		gcPPMng = null;
		gcGameMng = null;
		gcTalk = null;
		goMng = null;
	}
}
