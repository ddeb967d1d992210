/*
 * Registers two level builders with the engine and fills each scene in code. The menu gets a
 * camera and a MainMenu holding blank textures. The arena gets hit-effect and missile prefabs, a
 * Game object with guns, sprees, music and revive points, a player with its camera, a spectator
 * camera, seven bots, a looped waypoint ring, four pickups, a crate and walls. Blank, Sound and
 * Thing make named objects, and Solid adds a collider; the builders wire these together, while
 * Gun, Spree and Pickup each fill one entry. Register has to run before a level loads, since a
 * level's index is its place in registration.
 */
using UnityEngine;

/// <summary>
/// Builds in code the objects that the game's two levels hold, as their scenes would, with blank
/// placeholders for art and sound.
/// </summary>
public static class Levels {

	/// <summary>
	/// The order sets the index: Menu is level 0, which Program loads first, and Arena is level 1.
	/// </summary>
	public static void Register () {
		Engine.AddLevel("Menu", Menu);
		Engine.AddLevel("Arena", Arena);
	}

	/// <summary>
	/// GUI.DrawTexture records only a texture's name, so the name is what the screen listing shows;
	/// size gives a square of size by size.
	/// </summary>
	static Texture2D Blank (string name, int size) {
		Texture2D texture = new Texture2D(size, size);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// A mono clip at 44100 samples a second, so seconds * 44100 samples lasts that long:
	/// Sound("track_1", 120) makes 5,292,000 samples, which the engine here turns back into a
	/// length of 120 s.
	/// </summary>
	static AudioClip Sound (string name, float seconds) {
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>
	/// Callers pass world positions, children included: a bot's launch point is its spot plus an
	/// offset, not the offset alone.
	/// </summary>
	static GameObject Thing (string name, Vector3 position, Transform parent) {
		GameObject thing = new GameObject(name);
		thing.transform.position = position;
		thing.transform.parent = parent;
		return thing;
	}

	/// <summary>
	/// Returns the collider so a caller can change it further, as Pickup does with isTrigger.
	/// </summary>
	static Collider Solid (GameObject thing, Vector3 size) {
		Collider collider = thing.AddComponent<Collider>();
		collider.size = size;
		return collider;
	}

	public static void Menu () {
		Thing("Main Camera", Vector3.zero, null).AddComponent<Camera>();
		// Fields are set after AddComponent, and Engine.Load sends Awake to the scene only once
		// this builder returns, so the scripts' Awake already sees them.
		MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
		menu.skin = new GUISkin();
		menu.logo = Blank("logo", 600);
		menu.background = Blank("background", 1024);
		menu.credits = Blank("credits", 400);
		menu.levels = new Map[] { new Map("Arena", 1, 8) };
	}

	public static void Arena () {
		// One skin is shared by GameController, the player's HUD and the spectator's CombatHUD.
		GUISkin skin = new GUISkin();
		// Prefab marks the object as an asset kept out of the scene for Instantiate to copy; this
		// one hit effect is shared by the missile and all four guns.
		GameObject effect = Engine.Prefab(new GameObject("hit_effect"));
		effect.AddComponent<DeathTimer>().time = 0.5f;

		GameObject missile = Engine.Prefab(new GameObject("missile"));
		MissileScript rocket = missile.AddComponent<MissileScript>();
		rocket.damage = 60;
		rocket.force = 300;
		rocket.radius = 5;
		rocket.speed = 60;
		rocket.boom = Sound("boom", 1);
		rocket.touchEffect = effect;
		missile.AddComponent<Rigidbody>().useGravity = false;
		Solid(missile, new Vector3(0.3f, 0.3f, 0.3f));
		missile.AddComponent<Renderer>();
		missile.AddComponent<AudioSource>();

		GameObject game = Thing("Game", Vector3.zero, null);
		game.tag = "Game";
		// The four ammo counts given to the player and to each bot match this array's four guns in
		// number.
		game.AddComponent<GunController>().guns = new Gun[] {
			Gun("Minigun", WeaponsClass.minigunDamage, WeaponsClass.minigunForce, WeaponsClass.minigunReload, WeaponsClass.minigunRecoil, 1, effect),
			Gun("Rifle", 15, 40, 0.8f, 4, 1, effect),
			Gun("Shotgun", 8, 30, 1, 60, 6, effect),
			Gun("Rocket launcher", 10, 60, 1.5f, 2, 1, effect),
		};
		// Index 3 is the rocket launcher, the only gun that gets the missile; reordering the array
		// needs this index changed too.
		game.GetComponent<GunController>().guns[3].missile = missile;
		game.AddComponent<SpreeController>().sprees = new Spree[] {
			Spree("Double kill", 1, false),
			Spree("Triple kill", 2, false),
			Spree("Killing spree", 3, true),
			Spree("Rampage", 5, true),
		};
		game.AddComponent<GameController>().skin = skin;
		game.AddComponent<MusicMixer>().tracks = new AudioClip[] { Sound("track_1", 120), Sound("track_2", 90) };
		game.AddComponent<AudioSource>();
		// Four points at the corners of a 30 by 30 square, children of Game: i = 0 gives (-15, 1,
		// -15), 1 gives (15, 1, -15), 2 gives (-15, 1, 15) and 3 gives (15, 1, 15).
		for (int i = 0; i < 4; i++) {
			Thing("revivePoint_" + i, new Vector3(i % 2 == 0 ? -15 : 15, 1, i < 2 ? -15 : 15), game.transform);
		}

		GameObject player = Thing("Player", new Vector3(0, 1, -10), null);
		player.tag = "Player";
		UnitStatus status = player.AddComponent<UnitStatus>();
		status.name = "Player";
		status.health = 100;
		status.Ammo = new int[] { 150, 60, 30, 10 };
		status.reviveTime = 5;
		PlayerControll control = player.AddComponent<PlayerControll>();
		control.maxSpeed = 20;
		control.minSpeed = 8;
		control.jumpAccel = 3;
		control.crossfire = Blank("crosshair", 32);
		HUD hud = player.AddComponent<HUD>();
		// GUI rects count from the top left, so y 900 on the 1050-pixel-high screen puts these
		// near the bottom.
		hud.healthPosition = new Rect(20, 900, 48, 48);
		hud.ammoPostiion = new Rect(0, 900, 250, 48);
		hud.skin = skin;
		hud.healthImage = Blank("health", 48);
		hud.armorImage = Blank("armor", 48);
		hud.ammoImage = Blank("ammo", 48);
		hud.blood = Blank("blood", 1024);
		hud.bloodTimeMax = 1;
		player.AddComponent<CharacterMotor>();
		player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		// The body turns only with Mouse X while its child camera follows only Mouse Y, so looking
		// up and down tilts the view, not the body.
		player.AddComponent<MouseLook>().followMouseY = false;
		player.AddComponent<AudioSource>();
		GameObject view = Thing("camera", new Vector3(0, 1.6f, -10), player.transform);
		view.AddComponent<Camera>();
		view.AddComponent<MouseLook>().followMouseX = false;
		view.AddComponent<AudioListener>();
		// The launch point sits 0.3 right of the camera, 0.2 below it and 0.5 ahead.
		Thing("launch", new Vector3(0.3f, 1.4f, -9.5f), view.transform);
		Thing("spree_sounds", player.transform.position, player.transform).AddComponent<AudioSource>();

		GameObject spectator = Thing("Spectator", new Vector3(0, 12, -28), null);
		// Camera.mainCamera looks its camera up by this tag, so it finds the spectator; the
		// player's camera has no tag.
		spectator.tag = "MainCamera";
		spectator.transform.LookAt(Vector3.zero);
		spectator.AddComponent<Camera>();
		spectator.AddComponent<CombatHUD>().skin = skin;
		// These start disabled, and Engine.Frame sends Start and Update only to enabled
		// behaviours, so the spectator does nothing until something enables them.
		spectator.AddComponent<MouseLook>().enabled = false;
		spectator.AddComponent<FreeCam>().enabled = false;
		spectator.AddComponent<AudioListener>().enabled = false;

		// Seven spots, so the bots are Bot_0 to Bot_6.
		Vector3[] spots = { new Vector3(0, 1, 0), new Vector3(-20, 1, 0), new Vector3(20, 1, 0), new Vector3(0, 1, 20), new Vector3(-20, 1, 20), new Vector3(20, 1, 20), new Vector3(0, 1, -25) };
		for (int i = 0; i < spots.Length; i++) {
			GameObject bot = Thing("Bot_" + i, spots[i], null);
			UnitStatus unit = bot.AddComponent<UnitStatus>();
			unit.health = 100;
			unit.Ammo = new int[] { 150, 60, 30, 10 };
			unit.reviveTime = 5;
			bot.AddComponent<AIscript>().speed = 4;
			Solid(bot, new Vector3(1, 2, 1));
			bot.AddComponent<Rigidbody>();
			bot.AddComponent<AudioSource>();
			bot.AddComponent<Renderer>();
			Thing("launch", spots[i] + new Vector3(0, 0.5f, 0.6f), bot.transform);
			Thing("head", spots[i] + new Vector3(0, 0.8f, 0), bot.transform);
			GameObject model = Thing("model", spots[i], bot.transform);
			model.AddComponent<Animation>();
			model.AddComponent<NewBehaviourScript>();
		}

		// Eight points around a square at ±22, one per corner and one per side's middle.
		Vector3[] ring = { new Vector3(-22, 1, -22), new Vector3(0, 1, -22), new Vector3(22, 1, -22), new Vector3(22, 1, 0), new Vector3(22, 1, 22), new Vector3(0, 1, 22), new Vector3(-22, 1, 22), new Vector3(-22, 1, 0) };
		GameObject waypoints = Thing("Waypoints", Vector3.zero, null);
		waypoints.tag = "WaypointSystem";
		DeikstraSystem paths = waypoints.AddComponent<DeikstraSystem>();
		paths.Waypoints = new Waypoint[ring.Length];
		paths.Edges = new Edge[ring.Length];
		for (int i = 0; i < ring.Length; i++) {
			paths.Waypoints[i] = new Waypoint(Thing("waypoint_" + i, ring[i], waypoints.transform).transform, i);
			// (i + 1) % 8 closes the loop: edge 7 joins waypoint 7 back to waypoint 0, and each
			// waypoint's number is its array slot.
			paths.Edges[i] = new Edge(i, (i + 1) % ring.Length);
		}

		// Each ammo array has four slots like the guns; new int[4] gives no ammo, and only
		// health_up sets healthUp.
		Pickup("health", new Vector3(-22, 1, -10), 25, false, 0, new int[4]);
		Pickup("health_up", new Vector3(22, 1, -10), 50, true, 0, new int[4]);
		Pickup("armor", new Vector3(-10, 1, 22), 0, false, 50, new int[4]);
		Pickup("ammo", new Vector3(10, 1, 22), 0, false, 0, new int[] { 50, 20, 10, 5 });

		// A unit cube centred at y 0.5 rests on the floor's top at y 0.
		GameObject crate = Thing("crate", new Vector3(6, 0.5f, -4), null);
		crate.AddComponent<DecorScript>();
		crate.AddComponent<Rigidbody>();
		Solid(crate, Vector3.one);

		// The floor is 1 thick and centred at -0.5, so its top is y 0; the 4-high walls, centred
		// at y 2 and at ±30, enclose the 60 by 60 floor.
		Solid(Thing("floor", new Vector3(0, -0.5f, 0), null), new Vector3(60, 1, 60));
		Solid(Thing("wall_north", new Vector3(0, 2, 30), null), new Vector3(60, 4, 1));
		Solid(Thing("wall_south", new Vector3(0, 2, -30), null), new Vector3(60, 4, 1));
		Solid(Thing("wall_east", new Vector3(30, 2, 0), null), new Vector3(1, 4, 60));
		Solid(Thing("wall_west", new Vector3(-30, 2, 0), null), new Vector3(1, 4, 60));
		Solid(Thing("wall_middle", new Vector3(0, 2, 10), null), new Vector3(8, 4, 1));
	}

	/// <summary>
	/// Each gun gets its own preview prefab named name_preview and a 0.2 s sound named after the
	/// gun.
	/// </summary>
	static Gun Gun (string name, float damage, float force, float reload, float recoil, int shoots, GameObject effect) {
		Gun gun = new Gun();
		gun.name = name;
		gun.preview = Engine.Prefab(new GameObject(name + "_preview"));
		gun.Damage = damage;
		gun.Force = force;
		gun.Reload = reload;
		gun.Recoil = recoil;
		gun.shoots = shoots;
		gun.sound = Sound(name, 0.2f);
		gun.touchEffect = effect;
		return gun;
	}

	/// <summary>
	/// Every spree shows for a fixed time of 2.5 and gets a 1 s sound named after its text.
	/// </summary>
	static Spree Spree (string text, int kills, bool longer) {
		Spree spree = new Spree();
		spree.text = text;
		spree.time = 2.5f;
		spree.kills = kills;
		spree.longer = longer;
		spree.sound = Sound(text, 1);
		return spree;
	}

	/// <summary>
	/// Every pickup turns at 90, revives after 10 and gets a unit trigger collider.
	/// </summary>
	static void Pickup (string name, Vector3 position, int health, bool healthUp, int armor, int[] ammo) {
		GameObject thing = Thing(name, position, null);
		BonusScript bonus = thing.AddComponent<BonusScript>();
		bonus.rotateSpeed = 90;
		bonus.health = health;
		bonus.healthUp = healthUp;
		bonus.armor = armor;
		bonus.ammo = ammo;
		bonus.reviveTime = 10;
		Solid(thing, Vector3.one).isTrigger = true;
		thing.AddComponent<Renderer>();
	}
}
