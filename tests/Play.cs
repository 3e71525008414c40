// Starts the game through the host, as `dotnet run --project example` does, with its own saved
// progress file, and keeps what it logs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public readonly Host host = new Host();
	public readonly List<string> log = new List<string>();

	public Play(string strSaved = "", bool bDebug = false)
	{
		PlayerPrefs.strPath = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.strPath, strSaved.Replace(";", "\n"));
		UnityEngine.Random.rnd = new NoGhost();
		Engine.Output = log.Add;
		host.bDebug = bDebug;
		host.Start();
		Engine.Frame();
	}

	/// <summary>Runs host commands, one a string: tap NAME, wait SECONDS, show.</summary>
	public Play Do(params string[] cmds)
	{
		foreach (string cmd in cmds) host.Command(cmd);
		return this;
	}

	/// <summary>From the opening through the stage select into stage iStg, past its title fade, with the
	/// stages before it cleared (strSaved holds any other saved keys, e.g. "NormalEnd=1").</summary>
	public static Play AtStage(int iStg, string strSaved = "")
	{
		return new Play("ClearStgNum=" + (iStg - 1) + ";" + strSaved).Do("tap Prologue", "wait 1.2", "tap CharaRool", "wait 2",
			"tap StageSelect", "wait 2", "tap Stg" + iStg, "wait 2", "wait 2.5");
	}

	/// <summary>The command tap strName, iCount times.</summary>
	public static string[] Taps(string strName, int iCount) { return Enumerable.Repeat("tap " + strName, iCount).ToArray(); }

	/// <summary>Whether an active UILabel shows strText.</summary>
	public static bool Shown(string strText)
	{
		return Engine.Objects.Any(go => go.activeInHierarchy && go.GetComponent<UILabel>() != null && go.GetComponent<UILabel>().text == strText);
	}

	/// <summary>The line shown in a talk box ("TalkSet" or "MyTalkSet"), or null when it is not shown.</summary>
	public static string Text(string strSet)
	{
		GameObject go = Find(strSet + "(Clone)");
		return go == null ? null : go.transform.FindChild("Vibration").FindChild("TalkContents").FindChild("Text").GetComponent<UILabel>().text;
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Mng<T>() where T : class { return GameObject.FindGameObjectWithTag("Manager").GetComponent<T>(); }
	public static T MainPanel<T>() where T : class { return GameObject.FindGameObjectWithTag("MainPanel").GetComponent<T>(); }
	public string Saved { get { return File.ReadAllText(PlayerPrefs.strPath); } }

	/// <summary>Random.Range never draws its lowest value, so no ghost appears unless a test asks.</summary>
	public class NoGhost : System.Random
	{
		public int iNext = -1;
		public override int Next(int min, int max) { int i = iNext; iNext = -1; return i >= 0 ? i : max - 1; }
	}
}
