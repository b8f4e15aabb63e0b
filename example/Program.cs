// The example host: does the part of Unity's player. It loads the game's scene and plays it from
// typed commands, one a line, read from standard input or from the file named as the argument, and
// prints what a player would see; the logs (ads, pages, store, quests) print as they happen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
	/// <summary>One frame: 0.02 s.</summary>
	public const float Step = 0.02f;
	const string Usage = "usage: start | wait S | stick X Z | release | fire | stop | next | prev | scroll P | grenade | key NAME | help | replay"
		+ " | more | rate | fb | twitter | insta | leader | buy | restore | attack | special | click X Y | put NAME X Z [PARENT] | damage NAME N | show";

	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		Boot();
		for (string line; (line = input.ReadLine()) != null;)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			Run(line);
		}
	}

	/// <summary>Loads scene 0 and plays its first frame, as the player does at launch.</summary>
	public static void Boot(int seed = 1)
	{
		GameScene.Boot(seed);
		Engine.Frame(Step);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			if (!Do(words)) Console.WriteLine(Usage);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException)
		{
			Console.WriteLine(Usage);
		}
	}

	static float Num(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
	}

	static PointerEventData Pointer(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

	static bool Do(string[] w)
	{
		GameManager game = GameScene.Manager;
		switch (w[0])
		{
			case "start": game.StartGame(); break;
			case "wait": Wait(Num(w[1])); break;
			case "stick":
				// X and Z from -1 to 1 across the stick's background.
				var rect = (RectTransform)GameScene.Stick.transform;
				GameScene.Stick.OnPointerDown(Pointer(rect.position.x + Num(w[1]) * rect.sizeDelta.x / 2, rect.position.y + Num(w[2]) * rect.sizeDelta.y / 2));
				break;
			case "release": GameScene.Stick.OnPointerUp(Pointer(0, 0)); break;
			case "fire": GameScene.Hero.ClickImageFire(); break;
			case "stop": GameScene.Hero.EndClickFire(); break;
			case "next": GameScene.Scroll.ClickNext(); break;
			case "prev": GameScene.Scroll.ClickPre(); break;
			case "scroll":
				float position = Num(w[1]);
				GameScene.Scroll.OnBeginDrag(Pointer(0, 0));
				GameScene.ScrollView.horizontalNormalizedPosition = position;
				GameScene.Scroll.OnEndDrag(Pointer(0, 0));
				break;
			case "grenade": GameScene.Hero.ClickImageThrowGenade(); break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(w[1], true));
				Engine.Frame(Step);
				break;
			case "help": game.ClickHelp(); break;
			case "replay": game.Replay(); break;
			case "more": game.ClickMoreGames(); break;
			case "rate": game.ClickRateGame(); break;
			case "fb": game.ClickFb(); break;
			case "twitter": game.ClickTwitter(); break;
			case "insta": game.ClickIntag(); break;
			case "leader": game.ClickLeader(); break;
			case "buy": GameScene.Purchase.BuyPROVerSion(); break;
			case "restore": GameScene.Purchase.RestorePurchases(); break;
			case "attack": GameScene.Manager2.onAttackClick(); break;
			case "special": GameScene.Manager2.onSpecialAttackClick(); break;
			case "click":
				Engine.Click(Num(w[1]), Num(w[2]));
				Engine.Frame(Step);
				break;
			case "put": Put(w); break;
			case "damage":
				// The older kit's characters lose HP here, as its attacks would take it.
				CharacterStatus target = Named<CharacterStatus>(w[1]);
				target.HP -= (int)Num(w[2]);
				Console.WriteLine(target.gameObject.name + " HP " + target.HP);
				break;
			case "show": Show(); break;
			default: return false;
		}
		return true;
	}

	static T Named<T>(string name) where T : Component
		=> UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.name == name || c.gameObject.name == name + "(Clone)");

	/// <summary>Places a prefab on the ground, as a level designer would; with a parent, under it.</summary>
	static void Put(string[] w)
	{
		GameObject prefab = GameScene.Prefabs[w[1]];
		var placed = UnityEngine.Object.Instantiate(prefab, new Vector3(Num(w[2]), 0, Num(w[3])), prefab.transform.rotation);
		if (w.Length > 4) placed.transform.parent = Named<Transform>(w[4]);
		Console.WriteLine("placed " + placed.name + " at " + placed.transform.position);
	}

	static string On(GameObject g) => g.activeSelf ? "on" : "off";
	static string Place(Component c) => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", c.transform.position.x, c.transform.position.z);
	static string ColorName(Color c) => c.Equals(Color.green) ? "green" : c.Equals(Color.yellow) ? "yellow" : c.Equals(Color.red) ? "red" : "white";

	/// <summary>The text over a zombie: the scene builds it as the zombie's first child.</summary>
	public static TextMesh HealthLabel(ZombieHealth z) => z.transform.GetChild(0).GetComponent<TextMesh>();

	static void Show()
	{
		Console.WriteLine("panels: start " + On(GameScene.PanelStart) + ", play " + On(GameScene.PanelPlay) + ", game over " + On(GameScene.PanelOver)
			+ ", help " + On(GameScene.PanelHelp) + "; remove-ads buttons " + On(GameScene.RemoveAdsButtons[0]));
		Console.WriteLine("hud: ammo " + string.Join(" | ", GameScene.AmmoText.Select(t => t.gameObject.activeSelf ? t.text : "reloading"))
			+ ", grenades " + GameScene.GrenadeText.text + ", health " + GameScene.HealthText.text + ", score " + GameScene.ScoreText.text
			+ ", game over: " + GameScene.ScoreOverText.text);
		for (int i = 0; i < GameScene.Reload.Length; i++)
			if (GameScene.Reload[i].gameObject.activeSelf) Console.WriteLine("reload gun " + i + ": " + GameScene.Reload[i].value.ToString("0.00", CultureInfo.InvariantCulture));
		HeroController hero = GameScene.Hero;
		if (hero)
		{
			Vector3 f = hero.transform.forward;
			Console.WriteLine("hero " + Place(hero) + " facing " + Math.Round(Math.Atan2(f.x, f.z) * 180 / Math.PI) + ", gun " + hero.indexCurrentGun
				+ " [" + string.Join(", ", GameScene.GunModels.Where(g => g.activeSelf).Select(g => g.name)) + "], HP "
				+ hero.GetComponent<CharacterStatus>().HP + ", sound " + hero.GetComponent<AudioSource>().clip?.name);
		}
		else Console.WriteLine("hero: gone");
		Console.WriteLine("zombies (live count " + SpawnZombie.currentZombie + "): " + string.Join("; ", UnityEngine.Object.FindObjectsOfType<ZombieHealth>()
			.Select(z => z.gameObject.name + " " + Place(z) + " " + HealthLabel(z).text + " " + ColorName(HealthLabel(z).color))));
		Console.WriteLine("pickups: " + string.Join("; ", UnityEngine.Object.FindObjectsOfType<BonusController>().Select(b => b.gameObject.name + " " + Place(b))
			.Concat(UnityEngine.Object.FindObjectsOfType<PotionPickup>().Select(p => p.transform.parent.gameObject.name + " " + Place(p)))));
		Console.WriteLine("characters: " + string.Join("; ", UnityEngine.Object.FindObjectsOfType<CharacterStatus>().Where(c => !c.GetComponent<HeroController>())
			.Select(c => c.gameObject.name + " " + Place(c) + " HP " + c.HP)));
		Console.WriteLine("gui: " + string.Join("; ", Engine.Gui));
		Console.WriteLine("time scale " + Time.timeScale);
	}
}
