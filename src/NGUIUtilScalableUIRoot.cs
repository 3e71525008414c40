/*
 * Keeps an NGUI UIRoot at a fixed reference width, so taller screens get a taller virtual height,
 * and shifts chosen panels vertically when the root's scale differs from the expected value. Awake
 * caches the UIRoot, and Update repeats the whole adjustment every frame. The ratio property reads
 * the manualHeight that Update last wrote.
 */
using System;
using UnityEngine;


//**************************************************************
// スクリプト名 : NGUIUtilScalableUIRoot
// 概      要 : 画面サイズを拡張可能なUIRootです。
//			   
// 注意事項   :
//**************************************************************
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	//***********************************************************
	// メンバー変数の宣言
	//***********************************************************
	/// <summary>
	/// NGUIのUIRootです。
	/// </summary>
	private UIRoot gcUiRoot;


	/// <summary>
	/// 上下方向の縦幅に応じて画面サイズを拡張可能とするかどうかです。
	/// manualWidth <= 0 もしくは manualHeight <= 0 を指定した時には
	/// この機能は無効となり、その場合は通常のUIRootと同様の動作となります。
	/// </summary>
	public int manualWidth = 640;
	public int manualHeight = 960;

	/// <summary>
	/// このUIRootの方向補正を必要とするパネルオブジェクト
	/// </summary>
	public GameObject[] goArrPanelUpAdjust = new GameObject[0];
	public GameObject[] goArrPanelDownAdjust = new GameObject[0];



	//***********************************************************
	// プロパティ
	//***********************************************************
	/// <summary>
	/// UIのスケール比を返します。
	/// </summary>
	public float ratio
	{
		get
		{
			// Without a UIRoot the ratio is 1; otherwise it uses the manualHeight that Update may
			// have raised.
			if( !gcUiRoot ) {
				// UIRootコンポーネントを持っていないので固定で良い
				return 1f;
			}
			// アクティブな高さ÷リファレンスの高さが画面サイズ比になる
			return (float)Screen.height / gcUiRoot.manualHeight;
		}
	}



	//***********************************************************
	// 関数
	//***********************************************************
	/// <summary>
	/// スクリプトのインスタンスが読み込まれた時に呼び出されます。
	/// </summary>
	private void Awake()
	{
		gcUiRoot = GetComponent<UIRoot>();
	}


	/// <summary>
	/// 毎フレーム呼び出されます。
	/// </summary>
	private void Update()
	{
		if(  !gcUiRoot ||   // UIRootコンポーネントを持っていない
			manualWidth <= 0 || manualHeight <= 0 ) {	// 拡張用パラメーターが正しくない
			// この機能は必要ないので何もしない
			return;
		}

		//////////////
		// 画面比率の更新
		int aheight = manualHeight;
		
		// 横÷縦を求める
		float aspect = (float)(Screen.height * manualWidth)
						/ (Screen.width * manualHeight);

		// === 比率が1より大きければ、リゾリューションを変更して、タッチエリア拡張
		if (aspect > 1)
		{
			// With a 640x960 reference and a 1080x1920 screen, aspect is 1920*640/(1080*960),
			// about 1.185, so aheight becomes (int)1137.8 = 1137; wider screens keep 960.
			aheight = (int)(aheight*aspect);
		}

		// UIRootをフィックスしておく
		if( gcUiRoot.scalingStyle!=UIRoot.Scaling.FixedSize ) {
			gcUiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
		}

		///////////////
		// UIRootの更新
		// manualHeightの更新
		if( gcUiRoot.manualHeight!=aheight ) {
			gcUiRoot.manualHeight = aheight;
		}
		// 最小スケールを設定
		if( gcUiRoot.minimumHeight>1 ) {
			// These limits are widened every frame so that they do not bound the root's height.
			gcUiRoot.minimumHeight = 1;
		}
		// 最大スケールを設定
		if( gcUiRoot.maximumHeight<Int32.MaxValue ) {
			gcUiRoot.maximumHeight = Int32.MaxValue;
		}

		////////////
		// スケール比がが取得できなかったので何もしない
		float ar = gcUiRoot.activeHeight;

		// A non-positive active height would make 2/ar meaningless, so the frame is skipped;
		// otherwise scale is 2/ar, about 0.001759 for 1137.
		if (ar <= 0f)
			return;

		//**********************************
		// scaleを求める(要はリサイズ比を求めてる)
		float scale = 2f / ar;

		//=============
		// === コンテンツがあれば位置補正調整をする。
		if(goArrPanelUpAdjust.Length == 0 && goArrPanelDownAdjust.Length == 0)
		{
			// 調整対象なければ処理しない
			return;
		}

		//=== 現在の調整値
		float uiscale = transform.localScale.x;

		string scaleVal = scale.ToString(); 
		string uiscaleVal = uiscale.ToString(); 

		// Only the first six characters are compared, so for 0.001759 only "0.0017" has to match;
		// panels move only when the strings differ.
		string LstrVal = scaleVal.Substring(0, Math.Min(6, scaleVal.Length));
		string RstrVal = uiscaleVal.Substring(0, Math.Min(6, uiscaleVal.Length));
		// 誤差修正！
		if(LstrVal != RstrVal)
		{	

			// 差分
			float diff = scale - uiscale;
			// 動かし量(酷い計算・・・・ＵＩをシレっと変更してるからＷ)
			// ここでいうdiff(0.0005107...ぐらい。0.000510に訂正)は要はスケールの誤差
			// 0.0005107…。ちょっとずれを調整して0.00051に誤差補正
			float aa = 272640*diff;
			// パネルの位置とスクロールバーを位置調整
			float aa_up = aa*-2f;
			
			// Up panels get x and z set to 0 and y moved by 272640 times the scale difference;
			// this repeats every frame while the strings still differ.
			if(goArrPanelUpAdjust.Length > 0){
				for(int i=0;i<goArrPanelUpAdjust.Length;i++){
					if(goArrPanelUpAdjust[i] != null)
					{
					// round計算なしで、直接計算でやってるから3GS、Mac、32bitで誤差が出てる
						goArrPanelUpAdjust[i].transform.localPosition = new Vector3(0f, goArrPanelUpAdjust[i].transform.localPosition.y + aa, 0f);
					}
				}
			}					


			if(goArrPanelDownAdjust.Length > 0){
				for(int i=0;i<goArrPanelDownAdjust.Length;i++){
					if(goArrPanelDownAdjust[i] != null)
					{
				// Down panels move the other way: a non-zero y gets aa_up/2, which equals -aa,
				// while a panel at y 0 is placed at aa_up, twice that distance.
				if(goArrPanelDownAdjust[i].transform.localPosition.y != 0)
					{
						goArrPanelDownAdjust[i].transform.localPosition = new Vector3(0f,	goArrPanelDownAdjust[i].transform.localPosition.y + aa_up/2, 0f);
					}
					else
					{
						goArrPanelDownAdjust[i].transform.localPosition = new Vector3(0f, aa_up, 0f);	
					}
					}
				}
			}
		}
		

	}
}
