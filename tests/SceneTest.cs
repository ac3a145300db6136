using System;
using System.Linq;
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test begins from a new start: the engine reset, the game's state as at launch, the scene
// that the start builds and a stand-in game server of its own with a fixed seed.
public class SceneTest : IDisposable
{
	WebApplication server;

	public SceneTest ()
	{
		Host.Reset ();
		foreach (FieldInfo f in typeof (GLOBAL).GetFields ())
			f.SetValue (null, f.FieldType == typeof (int[]) ? new int[0] : null);
		GLOBAL.selectedTheme = 1;
		GLOBAL.selectedLine = 5;
		server = GameServer.Start (0, 10);
		WebRequest.DefaultWebProxy = new WebProxy (server.Urls.First ());
		Scene.Build ();
		Host.Frame ();
	}

	public void Dispose () { server.DisposeAsync ().AsTask ().Wait (); }

	protected static void Open (int theme)
	{
		GuiManager.instance.OnTheme (theme);
		Host.Run (1);
	}

	protected static void Spin ()
	{
		SlotMachine.instance.SpinSlotMachine ();
		Host.Run (3);
	}

	protected static void SpinUntil (Func<bool> done)
	{
		for (int i = 0; i < 12 && !done (); i++)
			Spin ();
		Assert.True (done ());
	}

	protected static bool Shown (string name) { return GameObject.Find (name) != null; }

	protected static string Text (string name) { return GameObject.Find (name).GetComponent<tk2dTextMesh> ().text; }

	protected static int[] Row (int row) { return SlotMachine.instance.allReel.Select (r => r.GetComponent<Reel> ().objectList [row].GetComponent<ReelObject> ().objectType).ToArray (); }
}
