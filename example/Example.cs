// The start: builds the game's scene, as Unity would load it, and runs frames of 1/60 s on the
// commands read from standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FPSControl;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a fixed scene of objects and scripts, then feeds commands read from standard input to it,
/// one per line, printing the HUD texts after each command it accepts. Make keeps every parentless
/// object inactive and records it in roots, so no script wakes while Build is still wiring fields;
/// the last loop of Build activates the roots together. Build must run before Command, because Hud
/// reads the gui and fps fields that Build sets. The loop in Main stops when input ends or when
/// Playing turns false, which happens once a script quits or loads another level, and then prints
/// the level and saved counters.
/// </summary>
public static class Example
{
	static readonly List<GameObject> roots = new List<GameObject>();
	static GameGUI gui;
	static GUIText fps;
	/// <summary>
	/// Level index at the time Build ran; Playing compares against it, so a script's LoadLevel call
	/// ends the loop.
	/// </summary>
	static int level;

	public static void Main(string[] args)
	{
		// Set before Build, so the value is already stored when the scene's scripts wake: 1 when
		// any argument is exactly "en", otherwise 0.
		PlayerPrefs.SetInt("language", args.Contains("en") ? 1 : 0);
		Build();
		string line;
		// A line that Command rejects is echoed back and changes nothing.
		while (Playing() && (line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line) ? Hud() : "can't read: " + line);
		Console.WriteLine("level " + Application.loadedLevel + ", dead npcs " + PlayerPrefs.GetInt("dead npcs") + ", saved npcs " + PlayerPrefs.GetInt("saved npcs") + ", end option " + PlayerPrefs.GetInt("end option"));
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject(name);
		// Objects with a parent need no SetActive call of their own, because activeInHierarchy
		// follows the root above them.
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>The scene: its objects are built inactive, then woken together.</summary>
	public static void Build()
	{
		roots.Clear();
		level = Application.loadedLevel;
		var player = Make("Player", new Vector3(209.5f, 1.5f, 150));
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<FPSControlPlayer>();
		player.AddComponent<CapsuleCollider>();
		var camera = Make("Main Camera", player.transform.position);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		var game = Make("Game", Vector3.zero);
		game.AddComponent<Variables>();
		gui = game.AddComponent<GameGUI>();
		gui.professores_feridos = Make("professores_feridos", Vector3.zero, game.transform).AddComponent<Text>();
		gui.professores_salvos = Make("professores_salvos", Vector3.zero, game.transform).AddComponent<Text>();
		gui.tempo_restante = Make("tempo_restante", Vector3.zero, game.transform).AddComponent<Text>();
		gui.pergunta = Make("pergunta", Vector3.zero, game.transform);
		// Deactivated on itself, so it stays inactive after its root is activated; Engine.Wake
		// skips children whose activeSelf is false.
		gui.pergunta.SetActive(false);
		game.AddComponent<FadeInOut>().fadeTexture = new Texture2D(1, 1);
		game.AddComponent<CharacterClonner>();

		var alep = Make("Alep", new Vector3(209.5f, 0.5f, 320));
		alep.AddComponent<BoxCollider>().isTrigger = true;
		alep.AddComponent<EnemyReachedTarget>();

		var teacher = Make("Mulher1_C", new Vector3(209.5f, 1.5f, 170));
		teacher.layer = LayerMask.NameToLayer("Enemy");
		teacher.AddComponent<ReceivingDamage>()._myBlood = Make("Blood", new Vector3(0, -100, 0));
		teacher.AddComponent<DataController>();
		teacher.AddComponent<Animator>();
		teacher.AddComponent<Rigidbody>();
		teacher.AddComponent<CapsuleCollider>();
		teacher.AddComponent<BoxCollider>().isTrigger = true;
		Make("AI", teacher.transform.position, teacher.transform).AddComponent<AIRig>();

		var guard = Make("Guard", new Vector3(215, 1.5f, 160));
		guard.AddComponent<ShockTrooperAI>();
		var gun = Make("Gun", new Vector3(214.5f, 1.5f, 159.5f), guard.transform).AddComponent<AIGunLogic>();
		gun.dataController = gun.gameObject.AddComponent<DataController>();
		gun._audioSrcFire1 = gun.gameObject.AddComponent<AudioSource>();
		gun._muzzleBlast = Make("Muzzle", gun.transform.position, gun.transform);
		gun._muzzleBlastLight = gun._muzzleBlast.AddComponent<Light>();
		gun._muzzleBlastLight.intensity = 0;
		gun._bulletHole = Make("BulletHole", new Vector3(0, -100, 0));
		gun._impactSparks = Make("Sparks", new Vector3(0, -100, 0));
		gun._fireAudioList = new AudioClip[0];
		gun._1stShootFrom = gun.transform;
		gun._1stShootTo = player.transform;
		gun._weaponOwner = guard;
		// A mask of -1 has every bit set, so the gun's raycasts test colliders on all layers.
		gun._layerMask = -1;

		var light = Make("BlinkingLight", new Vector3(200, 5, 200));
		light.AddComponent<Light>();
		light.AddComponent<BlinkingLight>();
		fps = Make("FPS", Vector3.zero).AddComponent<GUIText>();
		fps.gameObject.AddComponent<FPS_Counter>();
		var gem = Make("Gem", new Vector3(0, 0, -50));
		gem.AddComponent<BoxCollider>().isTrigger = true;
		gem.AddComponent<Gem>();
		Make("PersistentData", Vector3.zero).AddComponent<JSPersistentDataExample>();
		var hider = Make("MeshHider", Vector3.zero).AddComponent<SkinnedMeshHide>();
		hider._meshToHide = Make("Mesh", Vector3.zero, hider.transform);
		hider._showTime = 0.25f;
		hider._hideTime = 1;
		Make("ProGrids", Vector3.zero).AddComponent<ProGrids>();

		// Roots wake in the order Make created them: Awake and then OnEnable for each component,
		// then for active children. Start waits for the first Frame.
		foreach (var go in roots)
			go.SetActive(true);
	}

	static bool Playing() => Application.isPlaying && Application.loadedLevel == level;

	static void Frames(int count)
	{
		// Stops early if a frame quits or changes the level.
		for (int i = 0; i < count && Playing(); i++)
			Engine.Frame(1 / 60f);
	}

	static string Hud() => string.Join(" | ", gui.professores_feridos.text, gui.professores_salvos.text, gui.tempo_restante.text, "FPS " + fps.text);

	/// <summary>Runs one command; false, changing nothing, when the line can't be read.</summary>
	public static bool Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Numeric arguments begin after the command word, or after the object name for move. Words
		// that are not numbers become NaN, so the finiteness checks reject them; for example "move
		// Guard 1 2 x" gives [1, 2, NaN] and is refused.
		var n = words.Skip(words.FirstOrDefault() == "move" ? 2 : 1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
		// Null when there is no second word or no active object with that name.
		var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words.FirstOrDefault())
		{
			// Seconds are turned into 60 frames each and rounded, so "wait 0.5" runs 30 frames.
			// NaN fails the n[0] >= 0 test.
			case "wait" when n.Length == 1 && n[0] >= 0 && n[0] < 1e6f:
				Frames((int)Math.Round(n[0] * 60));
				return true;
			// Screen coordinates in pixels. The button press lasts one frame, because Frame clears
			// mouseButtonsDown at its end.
			case "click" when n.Length == 2 && n.All(float.IsFinite):
				Input.mousePosition = new Vector3(n[0], n[1], 0);
				Input.mouseButtonsDown.Add(0);
				Frames(1);
				return true;
			case "key" when words.Length == 2:
				Input.keysDown.Add(words[1]);
				Frames(1);
				return true;
			case "move" when target != null && n.Length == 3 && n.All(float.IsFinite):
				target.transform.position = new Vector3(n[0], n[1], n[2]);
				return true;
			// With three words the value is null, so Engine.Call passes defaults; a fourth word is
			// passed as a string.
			case "send" when target != null && (words.Length == 3 || words.Length == 4):
				target.SendMessage(words[2], words.ElementAtOrDefault(3));
				return true;
			case "gizmos" when words.Length == 1:
				var view = new GameObject("SceneView").AddComponent<Camera>();
				view.orthographic = true;
				view.transform.position = new Vector3(209.5f, 50, 250);
				// FromToRotation(forward, down) gives axis (1, 0, 0) and w 1, normalised to about
				// (0.707, 0, 0, 0.707): a quarter turn about x, so the view camera looks straight
				// down from 50 units up. No frame runs for this command.
				view.transform.rotation = Quaternion.FromToRotation(Vector3.forward, Vector3.down);
				Gizmos.drawn.Clear();
				Engine.DrawGizmos(view);
				GameObject.Destroy(view.gameObject);
				Console.WriteLine(Gizmos.drawn.Count + " gizmo lines drawn");
				return true;
		}
		return false;
	}
}
