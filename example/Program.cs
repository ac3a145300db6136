using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs frames and reads one command a line:
///   &lt;object&gt; &lt;method&gt; [int]   a button: sends the message to that object
///   click &lt;object&gt;            a mouse click at the object's position
///   key Escape                 a key press
///   wait [seconds]
/// After each it plays on a few seconds (3 unless waited) and prints the screen.
/// </summary>
public class Program {

	public static void Main () {
		Scene.Build ();
		Host.Frame ();
		Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			float seconds = 3;
			GameObject target = GameObject.Find (words [words.Length > 1 && words [0] == "click" ? 1 : 0]);
			if (words [0] == "wait")
				seconds = words.Length > 1 ? float.Parse (words [1]) : seconds;
			else if (words [0] == "key" && words.Length > 1)
				Host.Press (Enum.Parse<KeyCode> (words [1]));
			else if (target == null || (words [0] != "click" && words.Length < 2))
				Console.WriteLine ("no such command or shown object: " + line);
			else if (words [0] == "click")
				Host.Click (target.transform.position);
			else if (words.Length > 2)
				target.SendMessage (words [1], int.Parse (words [2]));
			else
				target.SendMessage (words [1]);
			Host.Run (seconds);
			Print ();
		}
	}

	static void Print () {
		Console.WriteLine (string.Join ("  |  ", Scene.texts.Where (t => t.gameObject.activeInHierarchy && t.text != "").Select (t => t.gameObject.name + ": " + Regex.Replace (t.text, @"\s+", " ").Trim ())));
		if (SlotMachine.instance && SlotMachine.instance.gameObject.activeInHierarchy && LineManager.instance) {
			Console.WriteLine ("reels, top to bottom: " + string.Join ("  |  ", SlotMachine.instance.allReel.Select (r => string.Join (" ", r.GetComponent<Reel> ().objectList.Take (3).Reverse ().Select (o => o.GetComponent<ReelObject> ().objectType)))));
			Console.WriteLine ("lit paylines: " + string.Join (", ", Enumerable.Range (0, LineManager.instance.Lines.Length).Where (i => LineManager.instance.Lines [i].activeSelf)));
		}
		Console.WriteLine ("open: " + string.Join (", ", Scene.panels.Where (p => p.activeInHierarchy).Select (p => p.name)));
		Console.WriteLine ();
	}
}
