/*
 * Keeps one persistent manager object that holds the player's saved progress and drives scene
 * changes. Awake removes any copy that finds another "Manager"-tagged object already present, so
 * the first one survives scene loads through DontDestroyOnLoad. Start then has PPMng copy every
 * saved value into the public iPP fields and the gallery array. A scene's panel script (GameMng
 * does this) gets cached through getMainPanelScript. setMoveScene later calls memRelease on that
 * cached script before loading LoadScene, with the real destination kept in strMoveSceneName.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppMng : MonoBehaviour
{
    public bool bDebug;
    public int iGalleryNum;
    public int iMaxStgNum;
    // アプリケーションのURL
    [SerializeField] string AndroidLineUrl;
    [SerializeField]string AndroidTwitterUrl;
    [SerializeField]string iOSLineUrl;
    [SerializeField]string iOSTwitterUrl;
    // コンポーネント
    PPMng gcPPMng;
    AdsMng gcAdsMng;
    // プレイヤーのプレイ情報 (PlayerPrefs IntPlayer NumPref)
    public int iPPNormalEnd;
    public int iPPTrueEnd;
    public int iPPHappyEnd;
    public GameObject goMainPanel;
    public int iPPClearStgNum;
    public int iPPPlayingStgNum;
    public int iPPPlayingRoomNum;
    public int iPPPlayingViewNum;
    public string[] strArrGalleryState = new string[0];
    public string strNowSceneName;
    /// <summary>
    /// Destination of the last setMoveScene call; the scene actually loaded there is always
    /// LoadScene.
    /// </summary>
    public string strMoveSceneName;
    // 画面遷移先のスクリプト
    OpeningScene gcOpening;
    TopScene gcTop;
    LoadScene gcLoad;
    StgSelectScene gcStgSelect;
    GalleryScene gcGallery;
    GameMng gcGameMng;
    // ズーム用
    Rect recOnGui;
    // DebugTmp用
    public GameObject goTmp;
    // こいつめんどいからスタティックでぶち込んでおく
    static Dictionary<string, int> dm;
    static Dictionary<string, int> dn;
    // Debug用
    public void DebugSet()
    {
        // Wipes all saved data, marks seven stages cleared and sets both end flags to 0;
        // getPPGalleryState then finds no GalleryState key and rebuilds it as all zeros.
        if(bDebug)
        {
            PlayerPrefs.DeleteAll();
            gcPPMng.setPPClearStgNum(7);
            gcPPMng.setPPNormalEnd(0);
            gcPPMng.setPPTrueEnd(0);
            PlayerPrefs.Save();
            gcPPMng.getPPGalleryState();
        }
    }
    /// <summary>
    /// Same wipe without setting any progress; only the gallery array is reloaded, so the other iPP
    /// fields keep their old values until read again.
    /// </summary>
    public void DebugInit()
    {
        if (bDebug == true)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            gcPPMng.getPPGalleryState();
        }
    }
    void Awake()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Manager");
        // Counts every object with this tag, so a second manager arriving with a newly loaded
        // scene sees two and removes itself before taking any state.
        if (gos.Length > 1)
        {
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
            return;
        }
        DontDestroyOnLoad(gameObject);
        // コンポーネント
        gcPPMng = gameObject.GetComponent<PPMng>();


        // Sized here in Awake because PPMng.initPPGalleryState uses this length when Start finds
        // no saved gallery; iGalleryNum 10 gives nine "0" entries.
        strArrGalleryState = new string[iGalleryNum - 1];
    }
    void Start()
    {
        gcPPMng.getPPClearStgNum();
        // プレイ途中の部分はplayingから拾ってくる
        gcPPMng.getPPPlayingStgNum();
        gcPPMng.getPPPlayingRoomNum();
        gcPPMng.getPPPlayingViewNum();
        // ギャラリーの状態を取得
        gcPPMng.getPPGalleryState();
        // エンディングのクリア状況
        gcPPMng.getPPNormalEnd();
        gcPPMng.getPPTrueEnd();
        gcPPMng.getPPHappyEnd();
    }
    void OnGUI()
    {
        GUI.TextField(recOnGui, string.Empty);
    }
    public void callLine()
    {
        Application.OpenURL(AndroidLineUrl);
    }
    public void callTwitter()
    {
        Application.OpenURL(AndroidTwitterUrl);
    }
    /// <summary>
    /// Must run after strNowSceneName is set, since the switch picks which cache to fill; an
    /// unlisted scene name leaves every cache as it was.
    /// </summary>
    public void getMainPanelScript()
    {
        goMainPanel = GameObject.FindGameObjectWithTag("MainPanel");
        switch(strNowSceneName)
        {
            case "OpeningScene":    gcOpening = goMainPanel.GetComponent<OpeningScene>(); break;
            case "TopScene":        gcTop = goMainPanel.GetComponent<TopScene>(); break;
            case "LoadScene":       gcLoad = goMainPanel.GetComponent<LoadScene>(); break;
            case "GalleryScene":    gcGallery = goMainPanel.GetComponent<GalleryScene>(); break;
            case "StgSelectScene":  gcStgSelect = goMainPanel.GetComponent<StgSelectScene>(); break;
            case "GameScene":       gcGameMng = goMainPanel.GetComponent<GameMng>(); break;
        }
    }
    /// <summary>
    /// The current scene's script must already be cached by getMainPanelScript, as memRelease is
    /// called on it directly; "LoadScene" has no case here.
    /// </summary>
    public void setMoveScene(string strTarget)
    {
        MySystem.MyClass.setDestroyTargetTag("DestroySceneChange");
        switch (strNowSceneName)
        {
            case "OpeningScene": gcOpening.memRelease(); break;
            case "TopScene": gcTop.memRelease(); break;
            case "StgSelectScene": gcStgSelect.memRelease(); break;
            case "GalleryScene": gcGallery.memRelease(); break;
            case "GameScene": gcGameMng.memRelease(); break;
        }
        strMoveSceneName = strTarget;
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("LoadScene");
    }
    public void setMoveScene(string[] strArr)
    {
        setMoveScene(strArr[0]);
        // A second element, when present, is the stage number; with none, 0 asks chkStgNo for the
        // next uncleared stage.
        if(strArr[0] == "GameScene")
        {
            if(1 < strArr.Length)
                chkStgNo(int.Parse(strArr[1]));
            else
                chkStgNo(0);
        }
    }
    /// <summary>
    /// With iPPClearStgNum 3 and iMaxStgNum 8, 0 becomes 4, 6 drops to 4 and 2 stays 2. With
    /// iPPClearStgNum 8, 0 becomes 9, which only the last check lowers to 8. The result is saved
    /// through PPMng, which also updates iPPPlayingStgNum.
    /// </summary>
    public void chkStgNo(int iStgNo = 0)
    {
        // 指定なし＝最大クリアステージNo+1
        if (iStgNo == 0)
            iStgNo = iPPClearStgNum + 1;
        // 最大クリアステージ+1を超えていたら最大クリアステージ+1へレベルダウン
        if (iPPClearStgNum + 1 < iStgNo)
        {
            // クリアステージが最終ステージではない＝最大クリアステージ+1へレベルダウン
            if (iPPClearStgNum + 1 <= iMaxStgNum)
                iStgNo = iPPClearStgNum + 1;
            // クリアステージが最終ステージ＝最終ステージへレベルダウン
            else
                iStgNo = iMaxStgNum;
        }
        // 最大ステージを超えていたら最大ステージへレベルダウン
        if (iMaxStgNum < iStgNo)
        {
            iStgNo = iMaxStgNum;
        }
        // 変更したステージNoの記録
        gcPPMng.setPPPlayingStgNum(iStgNo);
    }
}
