// Does the Unity host's part: lays out the scene in code, with every field wired as the inspector
// would, then runs one frame of 0.1 s of game time for each line of standard input. A line names
// the keys held and the GUI buttons clicked in that frame, separated by commas.
using System;
using UnityEngine;

public class Example {
	public City city;
	public CityWeakPoint cityWeakPoint;
	public CanonController canon;
	public Bullet bullet;
	public CameraController cameras;
	public MonsterController monster;
	public SpawnHomies spawner;

	static void Main() {
		Example scene = Lay();
		for (string line; (line = Console.ReadLine()) != null;) {
			Engine.Frame(0.1f, line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
			Console.WriteLine(scene.Status());
		}
	}

	// Empties the engine's scene and lays out the game's.
	public static Example Lay() {
		Engine.Reset();
		var s = new Example();
		s.city = Make<City>("city", -5);
		s.city.explodeEffect = Effect("city explosion", s.city.transform);
		s.cityWeakPoint = Make<CityWeakPoint>("city weak point", -5, "globalTarget");
		s.cityWeakPoint.effectedTarget = s.city;

		// The cannon's base turns to face +x and holds the Bullet; the barrel tilts.
		s.canon = Make<CanonController>("cannon base", 0);
		s.canon.rotHor = s.canon.transform;
		s.canon.rotHor.Rotate(new Vector3(0, 90, 0));
		s.canon.rotVert = Make<Transform>("cannon barrel", 0);
		s.canon.rotVert.parent = s.canon.rotHor;
		s.canon.canonCam = Make<Camera>("cannon camera", 0);
		s.bullet = s.canon.gameObject.AddComponent<Bullet>();
		s.bullet.bulletModel = Model("shell", "bullet");
		s.cameras = Make<CameraController>("cameras", 0);
		s.cameras.firstPersonCamera = s.canon.canonCam;
		s.cameras.overheadCamera = Make<Camera>("overhead camera", 0);
		s.cameras.btnTexture = new Texture();
		s.cameras.bulletManager = s.bullet;

		// The monster wades in from x = 40; a few hits are enough to kill it.
		s.monster = Make<MonsterController>("monster", 40);
		s.monster.speed = 2;
		s.monster.health = 3;
		s.monster.submergeDepth = -5;
		s.monster.attackPoint = Make<Transform>("attack point", 20);
		s.monster.weakpointMaterial = new Material();
		s.monster.explodeEffect = Effect("monster explosion", s.monster.transform);
		s.monster.dieEffect = Effect("monster death", s.monster.transform);
		s.monster.gameObject.AddComponent<WeakPoint>().effectedTarget = s.monster;
		s.spawner = s.monster.gameObject.AddComponent<SpawnHomies>();
		s.spawner.target = s.cityWeakPoint.transform;
		s.spawner.bulletModel = Model("minion", "damage");
		s.spawner.bulletSpeed = 1;
		s.monster.spawnHomies = s.spawner;
		return s;
	}

	static T Make<T>(string name, float x, string tag = "Untagged") where T : Component, new() {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, 0, 0);
		return o.GetComponent<T>() ?? o.AddComponent<T>();
	}

	static Rigidbody Model(string name, string tag) {
		Rigidbody model = Make<Rigidbody>(name, 0, tag);
		model.gameObject.active = false;
		return model;
	}

	static ParticleSystem Effect(string name, Transform parent) {
		ParticleSystem effect = Make<ParticleSystem>(name, parent.position.x);
		effect.gameObject.active = false;
		effect.transform.parent = parent;
		return effect;
	}

	// What the renderer would show, in one line.
	public string Status() =>
		$"t={Time.fixedTime:0.0} view={(cameras.firstPersonCamera.enabled ? "cannon" : "overhead")}"
		+ $" turn={canon.rotHor.rotation.eulerAngles.y:0} tilt={canon.rotVert.rotation.eulerAngles.z:0} fov={canon.canonCam.fieldOfView}"
		+ $" shells={GameObject.FindGameObjectsWithTag("bullet").Length} monster={monster.transform.position} health={monster.health}"
		+ $" weakpoint={(monster.weakpointMaterial.color == Color.red ? "red" : "black")} dead={!monster.gameObject.active}"
		+ $" minions={GameObject.FindGameObjectsWithTag("damage").Length} cityHit={city.explodeEffect.isPlaying}";
}
