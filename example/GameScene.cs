// The example host's scene: builds scene 0, "Mainmenu", as Unity would load it from the scene file,
// with every object, component, prefab and value that the game's scripts look up. The values are
// the designer's; sounds and textures are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public const int Enemy = 8, Barrier = 9, Player = 10, Ground = 11, HeroBullet = 12, EnemyBullet = 13, Pickup = 14, Grenade = 15;

	// What the host prints and the tests read, set anew at each load.
	public static GameManager Manager;
	public static GameManager2 Manager2;
	public static PurchaseHandle Purchase;
	public static SpawnZombie Spawner;
	public static HeroController Hero;
	public static JoystickLeft Stick;
	public static ScrollbarController Scroll;
	public static ScrollRect ScrollView;
	public static GameObject PanelStart, PanelPlay, PanelOver, PanelHelp;
	public static GameObject[] RemoveAdsButtons, GunModels;
	public static Text[] AmmoText;
	public static Text GrenadeText, HealthText, ScoreText, ScoreOverText;
	public static Slider[] Reload;
	public static AudioClip[] EmptySound;
	public static Dictionary<string, GameObject> Prefabs;

	/// <summary>A new start of the player: the engine forgets everything, then scene 0 loads.</summary>
	public static void Boot(int seed)
	{
		Engine.Reset();
		Random.InitState(seed);
		string[] layers = { "enemy", "barrier", "Player", "ground", "bulletHero", "bulletEnemy", "pickup", "grenade" };
		for (int i = 0; i < layers.Length; i++) Engine.Layers[Enemy + i] = layers[i];
		// Unity's layer matrix: the pairs that never touch in the game.
		Ignore(Enemy, Enemy, Barrier, Ground, Pickup, EnemyBullet);
		Ignore(Player, Barrier, Ground, HeroBullet, Grenade);
		Ignore(HeroBullet, HeroBullet, EnemyBullet, Barrier, Pickup, Grenade);
		Ignore(EnemyBullet, EnemyBullet, Barrier, Pickup, Grenade);
		Ignore(Pickup, 0, Barrier, Ground, Pickup, Grenade);
		Ignore(Grenade, Grenade);
		Engine.AddScene("Mainmenu", Build);
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	static void Ignore(int layer, params int[] others)
	{
		foreach (int other in others) Physics.IgnoreLayerCollision(layer, other);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = null, int layer = 0, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.tag = tag ?? g.tag;
		g.layer = layer;
		g.SetActive(active);
		return g;
	}

	/// <summary>Adds a component and sets its inspector fields, given as name, value pairs.</summary>
	static T Add<T>(GameObject g, params object[] fields) where T : Component
	{
		T c = g.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) Engine.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	static void Box(GameObject g, float x, float y, float z, float centerY = 0, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.center = new Vector3(0, centerY, 0);
		box.isTrigger = trigger;
	}

	static AudioClip Sound(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

	static GameObject Prefab(GameObject g)
	{
		Prefabs[g.name] = g;
		return Engine.Prefab(g);
	}

	static Text Label(string name, GameObject panel) => Obj(name, parent: panel).AddComponent<Text>();

	static GameObject Zombie(string name, float health, float speed, bool melee)
	{
		var z = Obj(name, tag: "Enemy", layer: Enemy);
		Box(z, 1, 2, 1, 1);
		if (melee) Box(z, 2.4f, 2, 2.4f, 1, true);
		z.AddComponent<NavMeshAgent>().speed = speed;
		z.AddComponent<Animator>();
		Add<ZombieHealth>(z, "maxHealth", health, "textHealth", Obj("HealthText", 0, 2.5f, 0, z).AddComponent<TextMesh>());
		return z;
	}

	static void Build()
	{
		Prefabs = new Dictionary<string, GameObject>();

		// Prefabs
		var effect = new GameObject("HitEffect");
		effect.AddComponent<ParticleSystem>();
		Prefab(effect);
		GameObject Bullet(string name, int layer)
		{
			var b = Obj(name, layer: layer);
			Box(b, 0.2f, 0.2f, 0.2f);
			Add<BulletController>(b, "hitParticles", effect, "speed", 20);
			return Prefab(b);
		}
		GameObject bullet = Bullet("BulletHero", HeroBullet), bulletEnemy = Bullet("BulletEnemy", EnemyBullet);
		var grenade = Obj("Grenade", layer: Grenade);
		Box(grenade, 0.3f, 0.3f, 0.3f);
		grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<AudioSource>().clip = Sound("Explosion", 1.5f);
		Add<GrenadeController>(grenade, "boomEffect", effect, "dameBoom", 100);
		Prefab(grenade);

		string[] bonusNames = { "AmmoGun1", "AmmoGun2", "GrenadeBox", "HealthKit" };
		var bonuses = new GameObject[bonusNames.Length];
		for (int i = 0; i < bonuses.Length; i++)
		{
			var b = Obj(bonusNames[i], layer: Pickup);
			Box(b, 1, 2, 1, 0, true);
			Add<BonusController>(b, "idItem", i);
			bonuses[i] = Prefab(b);
		}

		GameObject Melee(string name, float health, float speed, int damage, int skill = -1)
		{
			var z = Zombie(name, health, speed, true);
			z.GetComponent<Animator>().AddClip("Attack", 1, (0.5f, "DoDamage"));
			if (skill < 0) Add<ZombieController>(z, "zombieDam", damage);
			else
			{
				z.GetComponent<Animator>().AddClip("Skill", 1, (0.9f, "UseSkillDone"));
				Add<ZombieController>(z, "zombieDam", damage, "isBoss", true, "indexSkill", skill, "timeCoolDownSkill", 5, "numberHealthAdd", 30,
					"item", bonuses, "zombieCall", Prefabs["ZombieGreen"], "particleSkill", Obj("SkillEffect", parent: z).AddComponent<ParticleSystem>(),
					"pointCallZombie", new[] { Obj("CallPoint", 2.5f, 0.5f, -2.5f, z), Obj("CallPoint", -2.5f, 0.5f, -2.5f, z) });
			}
			return Prefab(z);
		}
		GameObject[] children = { Melee("ZombieGreen", 100, 1.5f, 10), Melee("ZombieMelty", 150, 1, 15), null };
		var soldier = Zombie("ZombieSolider", 80, 1.2f, false);
		var soldierDirection = Obj("FireDirection", 0, 1.2f, 0, soldier);
		soldierDirection.transform.localRotation = Quaternion.Euler(90, 0, 0);
		Add<ZombieSoliderController>(soldier, "bulletEnemy", bulletEnemy, "pointFireBullet", Obj("PointFire", 0, 1.2f, 0.6f, soldier),
			"lightGun", Obj("Light", 0, 1.2f, 0.8f, soldier, active: false), "fireDirection", soldierDirection,
			"zombieDam", 5, "timeCoolDownAttack", 1.5f, "distanceShoot", 8);
		children[2] = Prefab(soldier);
		GameObject[] bosses = { Melee("Boss_Zombie_Green", 300, 1.2f, 15, 0), Melee("Boss_Zombie_Hires", 300, 1.2f, 15, 1), Melee("Boss_Zombie_Skeleton", 300, 1.2f, 15, 2) };

		// The older kit's potions, enemies and timed spawner
		var potion = Obj("Potion");
		var potionTrigger = Obj("PotionTrigger", parent: potion, layer: Pickup);
		Box(potionTrigger, 1, 2, 1, 0, true);
		Add<PotionPickup>(potionTrigger, "SoundPickup", Sound("Pickup", 0.5f));
		Prefab(potion);
		var healing = Obj("HealingPotion");
		healing.AddComponent<PotionHealing>();
		Prefab(healing);
		var skeleton = Obj("Skeleton", tag: "Skeleton");
		skeleton.AddComponent<CharacterStatus>().HP = 50;
		Add<EnemyDie>(skeleton, "ItemDropAfterDead", new[] { potion });
		var skeletonBoss = Obj("SkeletonBoss", tag: "Skeleton");
		skeletonBoss.AddComponent<CharacterStatus>().HP = 150;
		Add<EnemyBossDie>(skeletonBoss, "ItemDropAfterDead", new[] { potion, healing }, "score", 5);
		var spawner = Obj("Spawner");
		Add<EnemySpawner>(spawner, "Objectman", new[] { Prefab(skeleton), Prefab(skeletonBoss) }, "radius", 3, "timeSpawn", 3, "enemyCount", 3);
		Prefab(spawner);

		// The world
		Obj("Main Camera", 0, 20, -12, tag: "MainCamera").AddComponent<Camera>();
		Box(Obj("Ground", 0, -0.5f, 0, layer: Ground), 60, 1, 60);
		foreach (var (x, z, width, depth) in new[] { (0f, 25f, 50f, 1f), (0f, -25f, 50f, 1f), (25f, 0f, 1f, 50f), (-25f, 0f, 1f, 50f) })
			Box(Obj("Wall", x, 2, z, layer: Ground), width, 4, depth);
		Box(Obj("Barrier", 5, 1, 0, layer: Barrier), 1, 2, 4);
		Box(Obj("Barrier", -5, 1, 0, layer: Barrier), 1, 2, 4);
		foreach (var (x, z) in new[] { (0f, 10f), (0f, -10f), (10f, 0f), (-10f, 0f) }) Obj("BlinkPoint", x, 0.5f, z, tag: "blink");
		var spawnPoints = new List<Transform>();
		foreach (var (x, z) in new[] { (15f, 15f), (-15f, 15f), (-15f, -15f), (15f, -15f) }) spawnPoints.Add(Obj("SpawnPoint", x, 0, z).transform);

		// The UI
		PanelStart = Obj("PanelGameStart");
		PanelPlay = Obj("PanelGamePlay");
		PanelOver = Obj("PanelGameOver");
		PanelHelp = Obj("PanelHelp", active: false);
		RemoveAdsButtons = new[] { Obj("RemoveAdsButton", parent: PanelStart), Obj("RemoveAdsButton", parent: PanelOver) };
		AmmoText = new[] { Label("AmmoPistol", PanelPlay), Label("Ammo21", PanelPlay), Label("AmmoAk", PanelPlay) };
		Reload = new Slider[3];
		for (int i = 0; i < Reload.Length; i++) Reload[i] = Obj("ReloadSlider", parent: PanelPlay, active: false).AddComponent<Slider>();
		GrenadeText = Label("Grenades", PanelPlay);
		HealthText = Label("Health", PanelPlay);
		ScoreText = Label("Score", PanelPlay);
		ScoreOverText = Label("ScoreOver", PanelOver);

		// The managers, in the order their Awake and Start run
		Purchase = Add<PurchaseHandle>(Obj("PurchaseHandle"), "RemoveAdsButtonArray", RemoveAdsButtons);
		Obj("MasterCenter").AddComponent<MasterCenter_IOS>();
		var radar = Add<RadarSystem>(Obj("Radar"), "blip", new Texture2D(6, 6) { name = "Blip" });
		radar.enabled = false;
		var ui = Add<UIManager>(Obj("UIManager"), "textAmmo", AmmoText, "textNumberGenade", GrenadeText, "textHealth", HealthText,
			"textScore", ScoreText, "textScoreOver", ScoreOverText, "sliderReloadAmmo", Reload);
		Manager = Add<GameManager>(Obj("GameManager"), "uiManager", ui, "panelGamePlay", PanelPlay, "panelGameOver", PanelOver,
			"panelGameStart", PanelStart, "panelHelp", PanelHelp, "radar", radar, "timeReload", new[] { 1.5f, 2f, 2.5f },
			"timeCoolDownGun", new[] { 0.3f, 0.6f, 0.1f }, "currentAmmoGun", new[] { 12, 8, 30 }, "maxAmmoGun", new[] { 0, 16, 60 },
			"baseAmmoGun", new[] { 12, 8, 30 }, "reloadAmmo", new bool[3], "numberGenade", 3);
		Manager2 = Add<GameManager2>(Obj("GameManager2"), "IconZombie", new Texture2D(64, 64) { name = "IconZombie" },
			"panelCamera", Obj("PanelCamera"), "panelControls", Obj("PanelControls"));
		Obj("ReuseGameObject").AddComponent<ReuseGameObject>();
		Spawner = Add<SpawnZombie>(Obj("SpawnZombie"), "gameManager", Manager, "listPointSpawn", spawnPoints, "maxZombiePerWave", 5,
			"zombieBoss", bosses, "zombieNomal", children, "isUseCombo", false, "comboZombie1", new[] { bosses[0], children[0] },
			"comboZombie2", new[] { bosses[1], children[1] }, "comboZombie3", new[] { bosses[2], children[2] });

		var stick = new GameObject("JoystickLeft", typeof(RectTransform), typeof(Image));
		stick.transform.position = new Vector3(150, 150, 0);
		((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
		new GameObject("Knob", typeof(RectTransform), typeof(Image)).transform.parent = stick.transform;
		Stick = stick.AddComponent<JoystickLeft>();

		// The hero
		var hero = Obj("Hero", tag: "Player", layer: Player);
		hero.AddComponent<Rigidbody>().isKinematic = true;
		Box(hero, 1, 2, 1, 1);
		hero.AddComponent<Animator>().AddClip("Throw_Grenade", 0.8f, (0.3f, "DoThrowGenade"), (0.7f, "EndThrowGenade"));
		hero.AddComponent<AudioSource>();
		var directions = new Transform[3];
		for (int i = 0; i < directions.Length; i++)
		{
			directions[i] = Obj("FireDirection", 0, 1.2f, 0, hero).transform;
			directions[i].localRotation = Quaternion.Euler(90, (i - 1) * 10, 0);
		}
		Transform Point(string name, float x) => Obj(name, x, 1.2f, 0.9f, hero).transform;
		GameObject Light(GameObject gun) => Obj("Light", 0, 0, 0.4f, gun, active: false);
		GunModels = new[] { Obj("PistolL", -0.3f, 1.2f, 0.6f, hero), Obj("PistolR", 0.3f, 1.2f, 0.6f, hero),
			Obj("Gun21", 0, 1.2f, 0.6f, hero, active: false), Obj("GunAk", 0, 1.2f, 0.6f, hero, active: false) };
		EmptySound = new[] { Sound("EmptyPistol", 0.2f), Sound("Empty21", 0.2f), Sound("EmptyAk", 0.2f) };
		Hero = Add<HeroController>(hero, "joystickLeft", Stick, "gameManager", Manager, "speedHero", 5, "bullet", bullet, "genade", grenade,
			"fireDirection", directions, "firePointPistol", new[] { Point("FirePointPistolL", -0.3f), Point("FirePointPistolR", 0.3f) },
			"firePoint21", new[] { Point("FirePoint21", 0) }, "firePointAk", new[] { Point("FirePointAk", 0) },
			"gunPistol", new[] { GunModels[0], GunModels[1] }, "lightGunPistol", new[] { Light(GunModels[0]), Light(GunModels[1]) },
			"gun21", GunModels[2], "lightGun21", Light(GunModels[2]), "gunAk", GunModels[3], "lightGunAk", Light(GunModels[3]),
			"pointThrowGenade", Obj("PointThrowGrenade", 0, 1.5f, 0.6f, hero), "dameGun", new[] { 25, 20, 15 },
			"audioFire", new[] { Sound("FirePistol", 0.2f), Sound("Fire21", 0.3f), Sound("FireAk", 0.1f) }, "audioOverAmmo", EmptySound);
		Add<HeroHealth>(hero, "gameManager", Manager, "maxHealth", 100);
		hero.AddComponent<CharacterStatus>();
		hero.AddComponent<HeroDie>();
		hero.AddComponent<PlayerCharacterController>();

		var scroll = Obj("GunScroll");
		ScrollView = scroll.AddComponent<ScrollRect>();
		Scroll = Add<ScrollbarController>(scroll, "heroController", Hero, "numberChild", 3);
		Obj("Mainmenu").AddComponent<Mainmenu>();
		Obj("PlayerQuestManager").AddComponent<PlayerQuestManager>();
	}
}
