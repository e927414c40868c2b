// The example host: it does the engine host's part for src/gameplan.cs. It builds the level scene
// in code and turns commands, one a line on standard input, into frames and what a player does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;

/// <summary>
/// Host drives gameplan only through Engine: every command becomes zero or more calls to
/// Engine.Frame, and all state lives in static fields, so one process runs one game at a time.
/// </summary>
public static class Host
{
	// The GameObject fields that a level shows from the start; the others start inactive.
	static readonly string[] shown = { "pbtns", "pas1", "target1", "target2", "target3", "target4", "target5" };
	/// <summary>
	/// PlayerPrefs keys that Show prints, together with star1 to star12, each only once it has been
	/// set.
	/// </summary>
	static readonly string[] keys = { "level", "coins", "lvllock", "hummer", "pickup", "vego", "pickup4x4", "nissan" };
	/// <summary>
	/// Only the public instance fields declared on gameplan itself, not inherited ones; Build fills
	/// them and Show reads them back by name.
	/// </summary>
	static readonly FieldInfo[] fields = typeof(gameplan).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
	/// <summary>
	/// Null while scene 0 is loaded; each level load replaces it with a new gameplan, so callers
	/// must read it again after a load.
	/// </summary>
	public static gameplan game;
	// The trigger the car is in.
	static GameObject inside;

	public static void Main()
	{
		Boot();
		// ReadLine gives null at the end of input, which ends the loop.
		for (string line; (line = Console.ReadLine()) != null; )
		{
			try
			{
				Do(line, Console.Out);
			}
			catch (Exception e)
			{
				// A failing command is reported with its line and the loop goes on, so one bad
				// line does not stop the run.
				Console.Error.WriteLine(line + ": " + e.Message);
			}
		}
	}

	public static void Boot()
	{
		// Engine.Boot loads scene 0, which destroys every object, so a trigger left from an
		// earlier run must not count as still entered.
		inside = null;
		Engine.Boot(Build);
	}

	// Scene 0, the menu, holds nothing here; any other scene is the level: an object for each field.
	static void Build(int scene)
	{
		game = null;
		if (scene == 0)
			return;
		// The gameplan's object is created before the holders, so Engine runs its Start and Update
		// ahead of theirs in each frame.
		game = (gameplan)new GameObject().AddComponent(typeof(gameplan));
		foreach (FieldInfo field in fields.Where(f => f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
		{
			GameObject holder = new GameObject();
			// Holders of component fields are always active; a GameObject field is active only if
			// its name is in shown, so "pbtns" starts on and "pausepanel" starts off.
			holder.SetActive(field.FieldType != typeof(GameObject) || shown.Contains(field.Name));
			// Show and the tests read splineMove and Animation from pas1 through GetComponent, so
			// both are added here.
			if (field.Name == "pas1")
			{
				holder.AddComponent(typeof(splineMove));
				holder.AddComponent(typeof(Animation));
			}
			// A GameObject field gets the holder itself; any other field gets a fresh component of
			// its own type on that holder, for example a Text whose text starts empty.
			field.SetValue(game, field.FieldType == typeof(GameObject) ? holder : holder.AddComponent(field.FieldType));
		}
		// A new Light starts at intensity 0, so the level's light is set to full before any frame
		// runs.
		game.lite.intensity = 1;
	}

	public static void Do(string line, TextWriter output)
	{
		// Runs of spaces are dropped, so a blank line or a line starting with # does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		// A missing argument becomes "", so a command that needs one fails to parse and Main
		// reports it.
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "set": PlayerPrefs.SetInt(arg, int.Parse(words[2])); break;
			// LoadLevel only marks the level, and the frame that follows builds it at its end, so
			// after "load 1" the new gameplan exists but its Start has not run yet.
			case "load": Application.LoadLevel(int.Parse(arg)); Frame(null); break;
			case "wait":
				// Seconds are rounded to whole frames: "wait 0.1" is 0.1 / 0.02 = 4.99... in
				// floats, which rounds to 5 frames.
				for (int frames = (int)Math.Round(float.Parse(arg) / Engine.frameTime); frames > 0; frames--)
					Frame(null);
				break;
			case "tilt": Input.acceleration.z = float.Parse(arg); break;
			// The key is held only within the frame's events, before Update, and cleared
			// afterwards, so GetKeyDown is true in exactly one Update.
			case "press": Frame(() => Input.held = Enum.Parse<KeyCode>(arg)); Input.held = null; break;
			// The word names a method on the gameplan's object; Engine.Call does nothing if no
			// method has that name.
			case "click": Frame(() => game.gameObject.SendMessage(arg)); break;
			case "enter": Frame(() => Enter(arg)); break;
			case "exit": Frame(() => Exit()); break;
			case "show": output.WriteLine(Show()); break;
			default: Console.Error.WriteLine("unknown command: " + line); break;
		}
	}

	static void Enter(string tag)
	{
		// Each enter makes a new tagged object and forgets the previous one without sending
		// OnTriggerExit for it.
		inside = new GameObject { tag = tag };
		game.gameObject.SendMessage("OnTriggerEnter", inside.AddComponent(typeof(Collider)));
	}

	static void Exit()
	{
		// The game may have destroyed the trigger's object, for example a coin, and then it counts
		// as false and no exit is sent.
		if (inside)
			game.gameObject.SendMessage("OnTriggerExit", inside.GetComponent<Collider>());
		inside = null;
	}

	// While the car is inside a trigger it entered before this frame, the physics sends OnTriggerStay,
	// unless time was frozen as the frame started.
	static void Frame(Action events)
	{
		Engine.Frame(() =>
		{
			// Recording the trigger before the events means OnTriggerStay is not sent in the frame
			// of an enter, nor after an exit or a new enter.
			GameObject before = inside;
			events?.Invoke();
			// Engine sets deltaTime to frameTime times timeScale at the start of the frame, so it
			// is 0 while time is frozen.
			if (before && inside == before && Time.deltaTime > 0)
				game.gameObject.SendMessage("OnTriggerStay", inside.GetComponent<Collider>());
		});
	}

	static string Show()
	{
		var tokens = new List<string> { "scene=" + Application.loadedLevel, "t=" + Time.unscaledTime.ToString("0.00"), "timeScale=" + Time.timeScale, "volume=" + AudioListener.volume };
		if (game)
		{
			tokens.AddRange(new[] {
				"countGo=\"" + game.countGo.text + "\"", "countGo2=\"" + game.countGo2.text + "\"",
				"timertext=\"" + game.timertext.text + "\"", "timertext2=\"" + game.timertext2.text + "\"",
				$"timercolor={game.timertext.color.r},{game.timertext.color.g},{game.timertext.color.b}",
				"starttime=" + game.starttime, "timego=" + game.timego, "gasInput=" + game.boost.gasInput,
				"addcoins=" + game.addcoins, "bonus=\"" + game.bonus.text + "\"", "openDoor=" + game.door.GetBool("openDoor"),
				"moving=" + game.pas1.GetComponent<splineMove>().moving, "clip=" + game.pas1.GetComponent<Animation>().clip,
				"intensity=" + game.lite.intensity, "coinsound=" + game.coinsound.plays });
		}
		// These static fields outlive scene loads, so they are printed in the menu as well.
		tokens.AddRange(new[] { "Brake_input=" + gameplan.Brake_input, "speedlow=" + gameplan.speedlow, "levelselectnext=" + gameplan.levelselectnext });
		tokens.AddRange(keys.Concat(Enumerable.Range(1, 12).Select(n => "star" + n)).Where(PlayerPrefs.HasKey).Select(key => key + "=" + PlayerPrefs.GetInt(key)));
		if (game)
		{
			var objects = fields.Where(f => f.FieldType == typeof(GameObject)).ToList();
			// "on" lists the GameObject fields whose objects are live and active, and "gone" lists
			// those that were destroyed; a field in neither list is inactive.
			tokens.Add("on=" + string.Join(",", objects.Where(f => (GameObject)f.GetValue(game) && ((GameObject)f.GetValue(game)).activeSelf).Select(f => f.Name)));
			tokens.Add("gone=" + string.Join(",", objects.Where(f => !(GameObject)f.GetValue(game)).Select(f => f.Name)));
		}
		return string.Join(" ", tokens);
	}
}
