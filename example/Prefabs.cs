using UnityEngine;

/// <summary>
/// The prefabs the game's scripts spawn in the world, made as the engine would load them: blank
/// art, the colliders, bodies and tags that the trigger handlers test, and the values that make
/// the game. Cells are 1.6 apart, so a box of 1 meets what reaches its own cell.
/// </summary>
public static class Prefabs
{
	// The maze generator keeps these cells paths in every maze (see PacmanMapGenerator).
	public static readonly Vector2 PlayerStartCell = new Vector2(7, 13);

	/// <summary>
	/// Slot 0 is the random pick among the unlocked characters; slot 28 is the one played when
	/// nothing was chosen yet. Locked ones are bought in the store by their id.
	/// </summary>
	static readonly string[] CharacterNames = {
		"Random", "Chicken", "Duck", "Frog", "Sunflower", "Panda", "Penguin", "Cat", "Dog", "Fox",
		"Rabbit", "Pig", "Cow", "Sheep", "Owl", "Bee", "Turtle", "Koala", "Monkey", "Lion",
		"Tiger", "Bear", "Mouse", "Snail", "Robot", "Alien", "Ghost", "Ninja", "Blocky", "Unicorn",
	};
	static readonly int[] UnlockedByDefault = { 0, 1, 2, 3, 28 };

	public static GameObject[] Characters()
	{
		GameObject showUp = Particle("ShowUpParticle", 0.5f, true);
		GameObject[] characters = new GameObject[CharacterNames.Length];
		for (int i = 0; i < characters.Length; i++) {
			string name = CharacterNames[i];
			GameObject prefab = Model(name, "Player");
			prefab.transform.Find("model").gameObject.AddComponent<Animator>();
			Body(prefab, 1f);
			Blink blink = prefab.AddComponent<Blink>();
			blink.color1 = Color.white;
			blink.color2 = Color.yellow;
			Player player = prefab.AddComponent<Player>();
			player.playerName = name;
			player.playerId = "unlock_" + name.ToLowerInvariant();
			player.defaultUnlocked = System.Array.IndexOf(UnlockedByDefault, i) >= 0;
			player.startCell = PlayerStartCell;
			player.startSpeed = 6f;
			player.showUpParticle = showUp;
			Placeholders.Fill(blink);
			Placeholders.Fill(player);
			characters[i] = prefab;
		}
		return characters;
	}

	/// <summary>
	/// Four enemies on the ring around the house, slower than the player; the keener ones notice
	/// the player from further away.
	/// </summary>
	public static GameObject[] Enemies()
	{
		GameObject showUp = Particle("EnemyShowUpParticle", 0.5f, true);
		string[] names = { "Blinky", "Pinky", "Inky", "Clyde" };
		int[] startColumns = { 10, 12, 15, 17 };
		int[] ranges = { 12, 10, 8, 6 };
		GameObject[] enemies = new GameObject[names.Length];
		for (int i = 0; i < enemies.Length; i++) {
			GameObject prefab = Model(names[i], "Enemy");
			Body(prefab, 1f);
			Enemy enemy = prefab.AddComponent<Enemy>();
			enemy.startCell = new Vector2(17, startColumns[i]);
			enemy.startSpeed = 4f + 0.25f * i;
			enemy.respawnDuration = 5f;
			enemy.rangeToAttackOrRun = ranges[i];
			enemy.showUpParticle = showUp;
			enemies[i] = prefab;
		}
		return enemies;
	}

	public static GameObject Dot()
	{
		GameObject prefab = Engine.NewPrefab("Dot");
		Trigger(prefab, 0.5f);
		prefab.AddComponent<Dot>().scoreValue = 1;
		return prefab;
	}

	public static GameObject PowerUp()
	{
		GameObject prefab = Model("PowerUp", "PowerUp");
		Trigger(prefab, 0.6f);
		Blink blink = Placeholders.Fill(prefab.AddComponent<Blink>());
		blink.color1 = Color.white;
		blink.color2 = Color.red;
		prefab.AddComponent<PowerUp>().duration = 6f;
		return prefab;
	}

	public static GameObject Coin()
	{
		GameObject prefab = Model("Coin", "Coin");
		Trigger(prefab, 0.8f);
		prefab.AddComponent<Rotator>().speed = 180f;
		prefab.AddComponent<Coin>();
		return prefab;
	}

	public static GameObject Teleport()
	{
		GameObject prefab = Engine.NewPrefab("Teleport");
		prefab.tag = "Teleport";
		Trigger(prefab, 0.5f);
		prefab.AddComponent<Teleport>();
		return prefab;
	}

	/// <summary>
	/// Fruits float a cell up (their box reaches down to the player) and go after 7 s uneaten.
	/// </summary>
	public static GameObject[] Fruits()
	{
		GameObject popup = Engine.NewPrefab("PopupText");
		popup.AddComponent<TextMesh>();
		GameObject appear = Particle("FruitAppearParticle", 0.5f, true);
		string[] names = { "Cherry", "Strawberry", "Orange", "Apple", "Melon" };
		int[] scores = { 10, 20, 30, 50, 100 };
		GameObject[] fruits = new GameObject[names.Length];
		for (int i = 0; i < fruits.Length; i++) {
			GameObject prefab = Model(names[i], "Fruit");
			Trigger(prefab, 0.8f).size = new Vector3(0.8f, 2f, 0.8f);
			prefab.AddComponent<Rotator>();
			EdibleFruit fruit = prefab.AddComponent<EdibleFruit>();
			fruit.scoreValue = scores[i];
			fruit.popupTextPrefab = popup;
			fruit.appearPrefab = appear;
			Fade(prefab);
			fruits[i] = prefab;
		}
		return fruits;
	}

	/// <summary>
	/// A gun that shoots along its owner's right every half second for 5 s, and a bomb that
	/// explodes on whoever steps on it; both go after 10 s untouched.
	/// </summary>
	public static GameObject[] Weapons(GameObject hitParticle, GameObject explosion)
	{
		GameObject bullet = Model("Bullet", "Bullet");
		Body(bullet, 0.3f);
		Bullet bulletScript = bullet.AddComponent<Bullet>();
		bulletScript.speed = 10f;
		bulletScript.hitParticlePrefab = hitParticle;

		GameObject gun = Model("Gun", "Weapon");
		Trigger(gun, 0.8f);
		gun.AddComponent<Rotator>();
		Gun gunScript = gun.AddComponent<Gun>();
		gunScript.fireRate = 0.5f;
		gunScript.usageDuration = 5f;
		gunScript.bulletPrefab = bullet;
		Fade(gun).startWaitDuration = 8f;

		GameObject bomb = Model("Bomb", "Bomb");
		Trigger(bomb, 0.8f);
		bomb.AddComponent<Bomb>().explosionPrefab = explosion;
		Fade(bomb).startWaitDuration = 8f;
		return new GameObject[] { gun, bomb };
	}

	/// <summary>
	/// Falling obstacles: solid bodies under gravity that land on the maze's hidden ground.
	/// </summary>
	public static GameObject[] Obstacles()
	{
		string[] names = { "Rock", "Barrel" };
		GameObject[] obstacles = new GameObject[names.Length];
		for (int i = 0; i < obstacles.Length; i++) {
			GameObject prefab = Model(names[i], "Obstacle");
			prefab.AddComponent<BoxCollider>().size = Vector3.one;
			prefab.AddComponent<Rigidbody>().useGravity = true;
			prefab.AddComponent<Obstacle>();
			obstacles[i] = prefab;
		}
		return obstacles;
	}

	public static GameObject Missile(GameObject explosion)
	{
		GameObject prefab = Model("Missile", "Missile");
		Body(prefab, 0.6f);
		Missile missile = prefab.AddComponent<Missile>();
		missile.fallSpeed = 3f;
		missile.spinSpeed = 60f;
		missile.explosionPrefab = explosion;
		return prefab;
	}

	public static GameObject MissileTarget()
	{
		GameObject prefab = Model("MissileTarget", "MissileTarget");
		Trigger(prefab, 0.5f);
		prefab.AddComponent<MissileTarget>();
		return prefab;
	}

	/// <summary>
	/// The helicopter that brings the free gift and picks the player up after a won challenge:
	/// 60 units across at height 10 and 10 units a second, so 3 s to the middle.
	/// </summary>
	public static GameObject Helicopter()
	{
		GameObject prefab = Model("Helicopter", "Helicopter");
		GameObject blades = new GameObject("blades");
		blades.transform.SetParent(prefab.transform, false);
		// The helicopter starts its sound itself, only with sound on.
		prefab.AddComponent<AudioSource>().playOnAwake = false;
		Helicopter helicopter = prefab.AddComponent<Helicopter>();
		helicopter.blades = blades.transform;
		helicopter.pickupParticlePrefab = Particle("PickupParticle", 1f, true);
		helicopter.flySpeed = 10f;
		helicopter.flyHeight = 10f;
		helicopter.flyDistance = 60f;
		helicopter.bladesSpeed = 5f;
		helicopter.cableLength = 8f;
		prefab.GetComponent<AudioSource>().clip = Placeholders.Blank<AudioClip>("helicopterSound");
		return prefab;
	}

	public static GameObject GiftBox()
	{
		GameObject prefab = Engine.NewPrefab("GiftBox");
		prefab.tag = "GiftBox";
		GameObject model = Placeholders.Part(prefab.transform, "giftBoxModel");
		model.AddComponent<MeshRenderer>();
		prefab.AddComponent<BoxCollider>().size = Vector3.one;
		Rigidbody body = prefab.AddComponent<Rigidbody>();
		body.useGravity = false;
		GiftBox box = prefab.AddComponent<GiftBox>();
		box.giftBoxModel = model;
		box.boxMaterials = new Material[] { Placeholders.Blank<Material>("redBox"), Placeholders.Blank<Material>("blueBox"), Placeholders.Blank<Material>("greenBox") };
		return prefab;
	}

	public static GameObject WoodBox()
	{
		GameObject prefab = Model("WoodBox", "WoodBox");
		Body(prefab, 0.8f);
		Placeholders.Fill(prefab.AddComponent<WoodBox>());
		return prefab;
	}

	public static GameObject Switch()
	{
		GameObject prefab = Engine.NewPrefab("Switch");
		prefab.tag = "Switch";
		Trigger(prefab, 0.5f);
		Placeholders.Fill(prefab.AddComponent<Switch>());
		return prefab;
	}

	public static GameObject Bird()
	{
		GameObject prefab = Model("Bird", "Bird");
		prefab.AddComponent<Bird>();
		return prefab;
	}

	/// <summary>
	/// A particle effect of that length; a one-shot one removes itself when it has played.
	/// </summary>
	public static GameObject Particle(string name, float duration, bool oneShot)
	{
		GameObject prefab = Engine.NewPrefab(name);
		ParticleSystem particles = prefab.AddComponent<ParticleSystem>();
		ParticleSystem.MainModule main = particles.main;
		main.duration = duration;
		main.loop = !oneShot;
		if (oneShot) {
			prefab.AddComponent<AutoDestructShuriken>();
		}
		return prefab;
	}

	/// <summary>
	/// A blank piece of scenery (ground, tree, road, logo).
	/// </summary>
	public static GameObject Scenery(string name)
	{
		return Engine.NewPrefab(name);
	}

	/// <summary>
	/// A prefab with a blank model child "model" (the renderer the scripts blink, hide and show).
	/// </summary>
	static GameObject Model(string name, string tag)
	{
		GameObject prefab = Engine.NewPrefab(name);
		prefab.tag = tag;
		GameObject model = new GameObject("model");
		model.transform.SetParent(prefab.transform, false);
		model.AddComponent<MeshRenderer>();
		return prefab;
	}

	/// <summary>
	/// A trigger box on a kinematic body, as the moving pieces have, so they meet what they reach.
	/// </summary>
	static void Body(GameObject prefab, float size)
	{
		Trigger(prefab, size);
		Rigidbody body = prefab.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
	}

	static BoxCollider Trigger(GameObject prefab, float size)
	{
		BoxCollider box = prefab.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = true;
		return box;
	}

	static BlinkAndDestroy Fade(GameObject prefab)
	{
		BlinkAndDestroy fade = prefab.AddComponent<BlinkAndDestroy>();
		fade.meshRenderer = prefab.GetComponentInChildren<MeshRenderer>();
		return fade;
	}
}
