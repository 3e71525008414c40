// Starts the game through the host, as `dotnet run --project example` does, with its own saved
// progress file, and keeps what it logs.
using System.Collections.Generic;
using System.IO;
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

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Mng<T>() where T : class { return GameObject.FindGameObjectWithTag("Manager").GetComponent<T>(); }
	public static T Main<T>() where T : class { return GameObject.FindGameObjectWithTag("MainPanel").GetComponent<T>(); }
	public string Saved { get { return File.ReadAllText(PlayerPrefs.strPath); } }

	/// <summary>Random.Range never draws its lowest value, so no ghost appears unless a test asks.</summary>
	public class NoGhost : System.Random
	{
		public int iNext = -1;
		public override int Next(int min, int max) { int i = iNext; iNext = -1; return i >= 0 ? i : max - 1; }
	}
}
