//========================
// NGUI以下議員
//========================
using UnityEngine;
using AnimationOrTween;
using MySystem;

//========================
// NGUI以上
//========================

//**************************************************
// スクリプト名 : GalleryScene
//
// 概      要 : ギャラリーシーンでの処理を記述
//			     
// 注意事項   : 
//**************************************************
public class GalleryScene : MonoBehaviour
{
    //=============================================
	// メンバー変数の宣言
	//=============================================
	/// <summary>
	///	マネージャオブジェクト
	/// </summary>
	private GameObject	goMng;
	
	/// <summary>
	///	アプリケーションマネージャスクリプト
	/// </summary>
	private AppMng		gcAppMng;
	
	/// <summary>
	///	PlayerPrefsマネージャスクリプト
	/// </summary>
	private PPMng		gcPPMng;
	
	/// <summary>
	///	広告配信マネージャスクリプト
	/// </summary>
	private AdsMng		gcAdsMng;


	/// <summary>
	/// 開放済みデータの枚数
	/// </summary>
	private int			iOpenNum;


	/// <summary>
	///	詳細画像オブジェクト
	/// </summary>
	private	GameObject	goDetail;

	/// <summary>
	///	詳細画像のアトラス
	/// </summary>
	private UIAtlas		uiaCharaDetail;

	/// <summary>
	///	キャラ名画像のスプライト
	/// </summary>
	private UISprite	uisCharaText;
	
	/// <summary>
	///	キャラ名画像のアトラス
	/// </summary>
	private UIAtlas		uiaCharaText;

	/// <summary>
	///	キャラ名無しテキストオブジェクト
	/// </summary>
	private GameObject	goCharaNoText;


    //====================================================
    // 関数
    //====================================================
	/// <summary>
	/// スクリプトのインスタンスが読み込まれた時に呼び出されます。
	/// </summary>
	private void Awake()
	{
        // マネージャーオブジェクトを取得
		goMng     = GameObject.FindGameObjectWithTag("Manager");
        // 各スクリプトを取得
        gcAppMng = goMng.GetComponent<AppMng>();
        // All three components come from the one object tagged Manager, so that object must exist
        // and carry AppMng, PPMng and AdsMng, because the calls below use them at once.
        gcPPMng  = goMng.GetComponent<PPMng>();
        gcAdsMng = goMng.GetComponent<AdsMng>();

		// 広告の非表示
        gcAdsMng.setImIconView(false);

        // シーン名を設定
        gcAppMng.strNowSceneName = "GalleryScene";

        // パネルをタッチ可能に設定
        gcAppMng.getMainPanelScript();

    }

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
    {
        // 現在の開放状況を取得
        gcPPMng.getPPGalleryState();

        // 開放数を取得
        for (int i = 0; i < (gcAppMng.iGalleryNum-1); i++ )
        {
            
            // Only the first iGalleryNum-1 state entries are checked, and an entry counts only
            // when it equals "1"; entry i loads icon prefab number i+1.
            if (gcAppMng.strArrGalleryState[i] == "1")
            {	
                // 現在のアイコン最大数が解放済み数
                gcAppMng.goTmp = MySystem.MyClass.setInstantiate("GalleryScene/GalleryIcon"+ (i+1).ToString());
                // Each icon is placed under the shared main panel with unit scale and zero
                // position; goTmp on AppMng serves only as a scratch reference.
                MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

                // 開放数をカウント
                iOpenNum += 1;
            }
		}

        // The last icon appears only when every earlier one is unlocked: with iGalleryNum 5 and
        // entries 0 to 3 all "1", iOpenNum reaches 4 and GalleryIcon5 is added.
        if (iOpenNum == (gcAppMng.iGalleryNum-1))
        {	
            // 現在の開放数とアイコン数が同じだったらアイコンを追加
            gcAppMng.goTmp = MySystem.MyClass.setInstantiate("GalleryScene/GalleryIcon"+ gcAppMng.iGalleryNum.ToString());
            MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));
		}
        
        // 変数を解放
        gcAppMng.goTmp = null;

    }


	/// <summary>
	/// ギャラリー詳細画面を開く
	/// </summary>
	public void setGalleryDetailOpen(string[] strArr)
	{
        // strArr[0] must hold a whole number, since int.Parse throws on anything else; that number
        // picks the detail prefab.
        int iTmpNo  = int.Parse(strArr[0]);
		goDetail = MySystem.MyClass.setInstantiate(
								"GalleryScene/GalleryDetail" + iTmpNo.ToString());
		MySystem.MyClass.setParrent(ref goDetail, ref gcAppMng.goMainPanel, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f));

		// The detail prefab needs children named CharaText, carrying a UISprite, and NoData, or
		// these lookups fail.
		gcAppMng.goTmp	   = goDetail.transform.FindChild("CharaText").gameObject;
        uisCharaText	   = gcAppMng.goTmp.GetComponent<UISprite>();

		goCharaNoText	   = goDetail.transform.FindChild("NoData").gameObject;

		gcAppMng.goTmp = null;
		
		// 取得数をチェック
		if (iOpenNum >= (gcAppMng.iGalleryNum-1))
        {
			// The choice depends on the total unlock count from Start, not on which detail is
			// open: text2 with NoData hidden once iOpenNum reaches iGalleryNum-1, otherwise text1
			// with NoData shown.
			uisCharaText.spriteName = "text2";
			
			goCharaNoText.SetActive(false);
        }
        else{
			uisCharaText.spriteName = "text1";
			
			goCharaNoText.SetActive(true);
        }
    }


	/// <summary>
	/// ギャラリー詳細画面を閉じる
	/// </summary>
	public void setGalleryDetailClose()
	{
		// Destroy removes the object at the end of the frame; the references below are cleared so
		// that Resources.UnloadUnusedAssets can free what they held.
		Destroy(goDetail);

		// 変数を解放
		uiaCharaDetail    = null;

		uisCharaText      = null;
		uiaCharaText      = null;

		goCharaNoText     = null;

		goDetail   = null;

        // 未使用のアセットを整理して解放
        Resources.UnloadUnusedAssets();
	}

    
	//***********************************************************
	// メンバ関数
	//***********************************************************
	/// <summary>
	/// 解放
	/// </summary>
    public void memRelease()
    {        
		// The count must be reset here because Start only adds to it.
		iOpenNum = 0;
        
		goCharaNoText = null;
		
		uiaCharaText      = null;
		uisCharaText      = null;
		uiaCharaDetail    = null;
        
        goDetail     = null;
        
        // The detail methods use gcAppMng, so they fail once these references are cleared.
        gcAdsMng		= null;
        gcPPMng		= null;
        gcAppMng		= null;
        goMng     = null;
    }
}
