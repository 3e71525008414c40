/*
 * Sets up and tears down the game scene's main panel. Awake pulls AppMng, PPMng and AdsMng from
 * the "Manager"-tagged object and the view, talk, item and zoom controllers from this object. It
 * records "GameScene" in AppMng, has it cache the GameMng on the MainPanel-tagged object, then
 * finds the eight child panels and footer buttons and sets which panels start visible. Start
 * settles the stage number, resets room and view to that stage's defaults and adds the matching
 * Stg component by name. memRelease, called from AppMng.setMoveScene, passes the release to the
 * stage and controller scripts and then drops every reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMng : MonoBehaviour
{
    // コンポーネント上位
    GameObject goMng;
    AppMng gcAppMng;
    PPMng  gcPPMng;
    AdsMng gcAdsMng;
    ViewCtrl gcView;
    TalkCtrl gcTalk;
    ItemCtrl gcItem;
    ZmCtrl gcZm;
    // コンポーネント下位
    Stg1 gcStg1;
    Stg2 gcStg2;
    Stg3 gcStg3;
    Stg4 gcStg4;
    Stg5 gcStg5;
    Stg6 gcStg6;
    Stg7 gcStg7;
    Stg8 gcStg8;
    // ゲーム管理
    // パネル
    [HideInInspector] public GameObject goPanel1;
    [HideInInspector] public GameObject goPanel2;
    [HideInInspector] public GameObject goPanel3;
    [HideInInspector] public GameObject goPanel4;
    [HideInInspector] public GameObject goPanel5;
    [HideInInspector] public GameObject goPanel6;
    [HideInInspector] public GameObject goPanel7;
    [HideInInspector] public GameObject goPanel8;
    [HideInInspector] public GameObject goAllNone;
    // ゲーム管理
    [HideInInspector] public GameObject goFooter;
    [HideInInspector] public GameObject goFCenter;
    [HideInInspector] public GameObject goFLeft;
    [HideInInspector] public GameObject goFRight;
    [HideInInspector] public BtnMng bmFCenter;
    [HideInInspector] public BtnMng bmFLeft;
    [HideInInspector] public BtnMng bmFRight;
    public int iMaxZmNum;
    public int iMaxItemNum;
    public int iMaxItemChoiceNum;
    public string strPrefabPathCommon;
    [HideInInspector] public bool bZm;
    [HideInInspector] public bool bZmItem;
    [HideInInspector] public int iPassageRoomNum;
    [HideInInspector] public int iPassageViewNum;
    // ゲームオブジェクトの参照（ステージ毎に別）
    [HideInInspector] public List<MyObjDataType> listObj1 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj2 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj3 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj4 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj5 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj6 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj7 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj8 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj9 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj10 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj11 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj12 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj13 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObj14 = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObjZm = new List<MyObjDataType>();
    [HideInInspector] public List<MyObjDataType> listObjBlood = new List<MyObjDataType>();
    /// <summary>
    /// Row is stage number minus one, column 0 the room and column 1 the view; stage 3 reads row 2
    /// and starts in room 2, view 1. Eight rows cover stages 1 to 8.
    /// </summary>
    [HideInInspector] public int[,] iArrStgDefaultRoomViewNum = new int[,]
    {   // 部屋番号、パースペクティブナンバー（見る場所）
        { 1, 1 },
        { 1, 1 },
        { 2, 1 },
        { 1, 1 },
        { 2, 1 },
        { 1, 1 },
        { 2, 1 },
        { 1, 1 }
    };

    /// <summary>
    /// goMng is looked up first because the three manager references come from it, and the scene
    /// name is stored before getMainPanelScript because that method picks what to cache by the
    /// name.
    /// </summary>
    void Awake()
    {
        // こいつらはスクリプト間でほぼ共通のため他のコンポーネントで使用する
        goMng = GameObject.FindGameObjectWithTag("Manager");
        gcAppMng = goMng.GetComponent<AppMng>();
        gcPPMng = goMng.GetComponent<PPMng>();
        gcAdsMng = goMng.GetComponent<AdsMng>();
        gcAdsMng.setImIconView(false);
        gcView = GetComponent<ViewCtrl>();
        gcTalk = GetComponent<TalkCtrl>();
        gcItem = GetComponent<ItemCtrl>();
        gcZm = GetComponent<ZmCtrl>();
        // 現在のシーンを設定
        gcAppMng.strNowSceneName = "GameScene";
        // ほかのオブジェクトからメインパネルの制御スクリプトを呼べるように
        gcAppMng.getMainPanelScript();
        // ゲームで使用するパネル
        goPanel1 = gameObject.transform.FindChild("PanelGame1(View)").gameObject;
        goPanel2 = gameObject.transform.FindChild("PanelGame2(Zm)").gameObject;
        goPanel3 = gameObject.transform.FindChild("PanelGame3(ZmItem)").gameObject;
        goPanel4 = gameObject.transform.FindChild("PanelGame4(Hint&Help)").gameObject;
        goPanel5 = gameObject.transform.FindChild("PanelGame5(Header&Footer)").gameObject;
        goPanel6 = gameObject.transform.FindChild("PanelGame6(ItemIcon)").gameObject;
        goPanel7 = gameObject.transform.FindChild("PanelGame7(Talk)").gameObject;
        goPanel8 = gameObject.transform.FindChild("PanelGame8(Etc)").gameObject;
        // 他のスクリプトから呼ばれるパネル内オブジェクトの参照
        goFooter = goPanel5.transform.FindChild("Footer").gameObject;
        goFCenter = goFooter.transform.FindChild("Center").gameObject;
        goFLeft = goFooter.transform.FindChild("Left").gameObject;
        goFRight = goFooter.transform.FindChild("Right").gameObject;
        // Footer BtnMng references let other scripts change which method each footer button sends
        // without looking them up again.
        bmFCenter = goFCenter.GetComponent<BtnMng>();
        bmFLeft = goFLeft.GetComponent<BtnMng>();
        bmFRight = goFRight.GetComponent<BtnMng>();
        goAllNone = goPanel8.transform.FindChild("AllNone").gameObject;

        // 初期非表示ゲームで使用する本パネル
        goPanel1.SetActive(true);
        goPanel2.SetActive(false);
        goPanel3.SetActive(false);
        goPanel4.SetActive(false);
        goPanel5.SetActive(true);
        goPanel6.SetActive(true);
        goPanel7.SetActive(false);
        goPanel8.SetActive(true);
    }
    void Start()
    {
        // プレイ途中の部分はplayingから拾ってくる
        gcAppMng.chkStgNo(gcAppMng.iPPPlayingStgNum);
        // ステージNoの初期値に合わせて初期値変更
        gcPPMng.setPPPlayingRoomAndViewNum(iArrStgDefaultRoomViewNum[gcAppMng.iPPPlayingStgNum - 1, 0], iArrStgDefaultRoomViewNum[gcAppMng.iPPPlayingStgNum - 1, 1]);
        // スクリプトを取得
        gameObject.AddComponent("Stg" + gcAppMng.iPPPlayingStgNum.ToString());
        switch (gcAppMng.iPPPlayingStgNum)
        {
            case 1:
                gcStg1 = GetComponent<Stg1>();
                gcStg1.StgBaseAwake();
                break;
            case 2:
                gcStg2 = GetComponent<Stg2>();
                gcStg2.StgBaseAwake();
                break;
            case 3:
                gcStg3 = GetComponent<Stg3>();
                gcStg3.StgBaseAwake();
                break;
            case 4:
                gcStg4 = GetComponent<Stg4>();
                gcStg4.StgBaseAwake();
                break;
            case 5:
                gcStg5 = GetComponent<Stg5>();
                gcStg5.StgBaseAwake();
                break;
            case 6:
                gcStg6 = GetComponent<Stg6>();
                gcStg6.StgBaseAwake();
                break;
            case 7:
                gcStg7 = GetComponent<Stg7>();
                gcStg7.StgBaseAwake();
                break;
            case 8:
                gcStg8 = GetComponent<Stg8>();
                gcStg8.StgBaseAwake();
                break;
        }
    }
    /// <summary>
    /// Only stage 6 has extra footer handling; any other stage does nothing. Relies on Start having
    /// set gcStg6.
    /// </summary>
    public void ctrlFooterExtends()
    {
        switch(gcAppMng.iPPPlayingStgNum)
        {
            case 6:
                gcStg6.Stg6SetFooterBtn();
                break;
        }
    }
    /// <summary>
    /// Releases the stage script first, then the view, talk, item and zoom controllers, then clears
    /// references. gcAppMng is nulled last because the switch reads iPPPlayingStgNum through it.
    /// After this call the component must not be used, as Start-set fields are null.
    /// </summary>
    public void memRelease()
    {
        // メモリ開放
        switch (gcAppMng.iPPPlayingStgNum)
        {
            case 1: gcStg1.memRelease(); break;
            case 2: gcStg2.memRelease(); break;
            case 3: gcStg3.memRelease(); break;
            case 4: gcStg4.memRelease(); break;
            case 5: gcStg5.memRelease(); break;
            case 6: gcStg6.memRelease(); break;
            case 7: gcStg7.memRelease(); break;
            case 8: gcStg8.memRelease(); break;
        }
        gcView.memRelease();
        gcTalk.memRelease();
        gcItem.memRelease();
        gcZm.memRelease();

        goPanel1 = null;
        goPanel2 = null;
        goPanel3 = null;
        goPanel4 = null;
        goPanel5 = null;
        goPanel6 = null;
        goPanel7 = null;
        goPanel8 = null;

        listObj1 = null;
        listObj2 = null;
        listObj3 = null;
        listObj4 = null;
        listObj5 = null;
        listObj6 = null;
        listObj7 = null;
        listObj8 = null;
        listObj9 = null;
        listObj10 = null;
        listObj11 = null;
        listObj12 = null;
        listObj13 = null;
        listObj14 = null;
        listObjZm = null;
        listObjBlood = null;

        goFooter = null;
        goFCenter = null;
        goFLeft = null;
        goFRight = null;
        bmFCenter = null;
        bmFLeft = null;
        bmFRight = null;
        iMaxZmNum = 0;
        iMaxItemNum = 0;
        iMaxItemChoiceNum = 0;
        strPrefabPathCommon = null;
        iArrStgDefaultRoomViewNum = null;
        bZm = false;
        bZmItem = false;
        iPassageRoomNum = 0;
        iPassageViewNum = 0;

        gcTalk = null;
        gcItem = null;
        gcZm = null;
        gcStg1 = null;
        gcStg2 = null;
        gcStg3 = null;
        gcStg4 = null;
        gcStg5 = null;
        gcStg6 = null;
        gcStg7 = null;
        gcStg8 = null;
        gcAdsMng = null;
        gcPPMng = null;
        gcAppMng = null;
        goMng = null;
    }
}
