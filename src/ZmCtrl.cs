using UnityEngine;



/// <summary>
/// ZmCtrl
/// 
/// げーむ制御
/// 
/// </summary>
public class ZmCtrl : MonoBehaviour {



	// # 内部変数

	/// <summary>
	/// ゲームオブジェクト
	/// </summary>
	private GameObject	goMng;



	/// <summary>
	/// コンポーネント（AppMng）
	/// </summary>
	private AppMng		gcAppMng;

	/// <summary>
	/// コンポーネント（PPMng）
	/// </summary>
	private PPMng		gcPPMng;
	
	/// <summary>
	/// コンポーネント（AdsMng）
	/// </summary>
	private AdsMng		gcAdsMng;

	/// <summary>
	/// コンポーネント（GameMng）
	/// </summary>
	private GameMng		gcGameMng;

	/// <summary>
	/// コンポーネント（View）
	/// </summary>
	private ViewCtrl	gcView;

	/// <summary>
	/// コンポーネント（Talk）
	/// </summary>
	private TalkCtrl	gcTalk;

	/// <summary>
	/// コンポーネント（Item）
	/// </summary>
	private ItemCtrl	gcItem;

	


	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake(){

		// Exactly one object must carry the "Manager" tag; if none exists goMng is null and the
		// GetComponent calls below throw.
		goMng		= GameObject.FindGameObjectWithTag ("Manager");

		// These three managers live on the shared manager object, not on this one.
		gcAppMng	= goMng.GetComponent<AppMng>();
		gcPPMng		= goMng.GetComponent<PPMng>();
		gcAdsMng	= goMng.GetComponent<AdsMng>();

		// These components must sit on the same GameObject as this script, or the fields stay
		// null.
		gcGameMng	= GetComponent<GameMng>();
		gcTalk		= GetComponent<TalkCtrl>();
		gcItem		= GetComponent<ItemCtrl>();
		gcView		= GetComponent<ViewCtrl>();

	}



	/// <summary>
	/// Currently does nothing; callers may invoke it freely.
	/// </summary>
	public void	memRelease(){

	}



}
