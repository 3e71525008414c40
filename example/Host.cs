// The host's part of the engine: builds each scene as a scene file would hold it (the objects,
// inspector values and preset buttons), runs frames, and delivers taps as NGUI's OnClick.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public partial class Host
{
	static readonly string[] strArrSE = { "SEViewChange", "SECommon", "SEOkyou", "SEHikari", "SERoomDoorClose", "SERoomDoorOpen",
		"SEGeta", "SEChest", "SEChestClose", "SEStairDoorClose", "SEStairDoorOpen", "SEHyousatsu", "SEPost", "SEDustChute",
		"SEFireHydrant", "SESakebi", "SEMail", "SEItemGet", "SEItemChoice", "SECat", "SEHimei", "SESpanner", "SEHammer",
		"SESDUnlock1", "SESDUnlock2", "SECrack", "SEKabe", "SEDeadLook", "SEBathPlug", "SEBathWater", "SEKeyBreak",
		"SEElevatorFall", "SEMonooto", "SEZan", "SEBar", "SELamp", "SEKabin", "SEHati", "SEVeranda", "SEKoe", "SEAshioto",
		"SENumber", "SEYuurei", "SEBibiri" };

	public bool bDebug;

	/// <summary>A new start: clears the engine, reads saved progress again and loads OpeningScene.</summary>
	public void Start()
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		Engine.SceneBuilder = Build;
		Application.LoadLevel("OpeningScene");
		Engine.Frame();
	}

	public void Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		switch (words[0])
		{
			case "tap": Tap(words[1]); break;
			case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			case "": break;
			default: Engine.Log("unknown command: " + line); break;
		}
	}

	public void Wait(float fSeconds)
	{
		float fEnd = Engine.fTime + fSeconds - 0.0001f;
		while (Engine.fTime < fEnd) Engine.Frame();
	}

	/// <summary>OnClick to the named active object (or path a/b) with an enabled collider, unless a
	/// full-screen collider covers it: on a higher panel (NGUI draws the higher panel in front), or,
	/// outside GameScene's panels, one made later (a screen opened over it) unless it is its own.</summary>
	public void Tap(string strPath)
	{
		GameObject goTarget = null;
		foreach (GameObject go in Engine.Objects)
			if (IsTappable(go) && ("/" + Path(go).Replace("(Clone)", "")).EndsWith("/" + strPath))
				goTarget = go;
		if (goTarget == null) { Engine.Log("tap " + strPath + ": nothing to tap"); return; }
		foreach (GameObject go in Engine.Objects)
		{
			BoxCollider bc = go.GetComponent<BoxCollider>();
			if (go != goTarget && IsTappable(go) && bc.size.x >= 640 && bc.size.y >= 960 && Covers(go, goTarget))
			{
				Engine.Log("tap " + strPath + ": blocked by " + go.name);
				return;
			}
		}
		Engine.Log("tap " + strPath);
		goTarget.SendMessage("OnClick");
		Engine.Frame();
	}

	static bool IsTappable(GameObject go)
	{
		BoxCollider bc = go.GetComponent<BoxCollider>();
		return bc != null && bc.enabled && go.activeInHierarchy;
	}

	static bool Covers(GameObject go, GameObject goTarget)
	{
		if (Depth(go) != Depth(goTarget) || Depth(go) > 0) return Depth(go) > Depth(goTarget);
		for (Transform t = goTarget.transform; t != null; t = t.parent)
			if (t == go.transform) return false;
		return Engine.Objects.IndexOf(go) > Engine.Objects.IndexOf(goTarget);
	}

	static int Depth(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.gameObject.name.StartsWith("PanelGame")) return t.gameObject.name[9] - '0';
		return 0;
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	public void Show()
	{
		Engine.Log("scene: " + Engine.strLoadedLevel);
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel uil = go.GetComponent<UILabel>();
			UISprite uis = go.GetComponent<UISprite>();
			string str = (IsTappable(go) ? "  [tap] " : "        ") + Path(go);
			if (uil != null && uil.enabled && !string.IsNullOrEmpty(uil.text)) str += " \"" + uil.text + "\"";
			if (uis != null && uis.enabled && uis.spriteName != null) str += " sprite=" + uis.spriteName;
			if (IsTappable(go) || uil != null || uis != null) Engine.Log(str);
		}
	}

	// ---- scene building ----

	static GameObject Obj(string name, GameObject goParent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		if (goParent != null) go.transform.parent = goParent.transform;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static GameObject Btn(string name, GameObject goParent, string strFunc, EnBtnTarget target = EnBtnTarget.MainPanel, params string[] strArrArg)
	{
		GameObject go = Obj(name, goParent, typeof(BtnMng), typeof(BoxCollider));
		BtnMng bm = go.GetComponent<BtnMng>();
		bm.strFuncName = strFunc;
		bm.BtnTarget = target;
		bm.strArrArg = strArrArg;
		return go;
	}

	// A value set in the inspector, private [SerializeField] fields included.
	static void Inspector(object target, string strField, object value)
	{
		target.GetType().GetField(strField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject MainPanel(GameObject goRoot, params Type[] types)
	{
		GameObject go = Obj("MainPanel", goRoot, types);
		go.tag = "MainPanel";
		return go;
	}

	void Build(string strScene)
	{
		if (GameObject.FindGameObjectWithTag("Manager") == null) BuildManager();
		GameObject goRoot = Obj("UI Root", null, typeof(UIRoot), typeof(NGUIUtilScalableUIRoot));
		GameObject goMain;
		switch (strScene)
		{
			case "OpeningScene":
				MainPanel(goRoot, typeof(OpeningScene), typeof(AudioSource));
				break;
			case "TopScene":
				goMain = MainPanel(goRoot, typeof(TopScene), typeof(AudioSource));
				Btn("Start", goMain, "setMoveScene", EnBtnTarget.Manager, "GameScene");
				Btn("StageSelect", goMain, "setMoveScene", EnBtnTarget.Manager, "StgSelectScene");
				Btn("Gallery", goMain, "setMoveScene", EnBtnTarget.Manager, "GalleryScene");
				Btn("HelpOpen", goMain, "openHelp");
				Btn("LINE", goMain, "callLine", EnBtnTarget.Manager);
				Btn("Twitter", goMain, "callTwitter", EnBtnTarget.Manager);
				Btn("DebugSet", Obj("____Debug", goMain), "DebugSet", EnBtnTarget.Manager);
				Btn("DebugInit", Obj("____Init", goMain), "DebugInit", EnBtnTarget.Manager);
				// The help screen lies over the title's buttons.
				GameObject goHelp = Obj("Help", goMain, typeof(BoxCollider));
				goHelp.GetComponent<BoxCollider>().size = new Vector3(640, 960, 0);
				Btn("HelpClose", goHelp, "closeHelp");
				goHelp.SetActive(false);
				Inspector(goMain.GetComponent<TopScene>(), "goHelp", goHelp);
				break;
			case "LoadScene":
				goMain = MainPanel(goRoot, typeof(LoadScene), typeof(AudioSource));
				Inspector(goMain.GetComponent<LoadScene>(), "fWaitSecound", 1.5f);
				break;
			case "StgSelectScene":
				goMain = MainPanel(goRoot, typeof(StgSelectScene), typeof(AudioSource));
				Btn("Back", goMain, "setMoveScene", EnBtnTarget.Manager, "TopScene");
				break;
			case "GalleryScene":
				goMain = MainPanel(goRoot, typeof(GalleryScene), typeof(AudioSource));
				Btn("Back", goMain, "setMoveScene", EnBtnTarget.Manager, "TopScene");
				break;
			case "GameScene":
				BuildGameScene(goRoot);
				break;
		}
	}

	void BuildManager()
	{
		GameObject goMng = Obj("Manager", null, typeof(AppMng), typeof(PPMng), typeof(AdsMng), typeof(GameSE));
		goMng.tag = "Manager";
		AppMng gcAppMng = goMng.GetComponent<AppMng>();
		gcAppMng.bDebug = bDebug;
		gcAppMng.iGalleryNum = 8;
		gcAppMng.iMaxStgNum = 8;
		Inspector(gcAppMng, "AndroidLineUrl", "http://line.example/share");
		Inspector(gcAppMng, "AndroidTwitterUrl", "http://twitter.example/share");
		Inspector(gcAppMng, "iOSLineUrl", "http://line.example/share");
		Inspector(gcAppMng, "iOSTwitterUrl", "http://twitter.example/share");
		GameSE gcSE = goMng.GetComponent<GameSE>();
		gcSE.iMaxSESource = 5;
		foreach (string strSE in strArrSE)
		{
			AudioSource aus = Obj(strSE, goMng, typeof(AudioSource)).GetComponent<AudioSource>();
			aus.clip = new AudioClip { name = strSE };
			Inspector(gcSE, strSE, aus);
		}
	}
}
