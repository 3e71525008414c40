// The host's GameScene: the MainPanel with the game's controllers and its eight panels, the footer
// arrows and the header button, as the scene file would hold them.
using UnityEngine;

public partial class Host
{
	void BuildGameScene(GameObject goRoot)
	{
		GameObject goMain = MainPanel(goRoot, typeof(GameMng), typeof(ViewCtrl), typeof(TalkCtrl), typeof(ItemCtrl), typeof(ZmCtrl), typeof(AudioSource));
		GameMng gcGameMng = goMain.GetComponent<GameMng>();
		gcGameMng.iMaxZmNum = 2;
		gcGameMng.iMaxItemNum = 5;
		gcGameMng.iMaxItemChoiceNum = 1;
		gcGameMng.strPrefabPathCommon = "GameScene/";
		string[] strArrPanel = { "PanelGame1(View)", "PanelGame2(Zm)", "PanelGame3(ZmItem)", "PanelGame4(Hint&Help)",
			"PanelGame5(Header&Footer)", "PanelGame6(ItemIcon)", "PanelGame7(Talk)", "PanelGame8(Etc)" };
		GameObject[] goArrPanel = new GameObject[8];
		for (int i = 0; i < 8; i++) goArrPanel[i] = Obj(strArrPanel[i], goMain);
		TweenPosition twpZm = goArrPanel[1].AddComponent<TweenPosition>();	// Stg5.scFace shakes the zoom panel
		twpZm.enabled = false;
		twpZm.to = new Vector3(10, 0, 0);
		Btn("Title", Obj("Header", goArrPanel[4]), "setMoveScene", EnBtnTarget.Manager, "TopScene");
		GameObject goFooter = Obj("Footer", goArrPanel[4]);
		goFooter.tag = "DestroySceneChange";
		Btn("Center", goFooter, "");
		Btn("Left", goFooter, "");
		Btn("Right", goFooter, "");
		GameObject goAllNone = Obj("AllNone", goArrPanel[7], typeof(BoxCollider));
		goAllNone.GetComponent<BoxCollider>().size = new Vector3(640, 960, 0);
		goAllNone.SetActive(false);
	}
}
