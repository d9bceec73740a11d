using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static System.Console;

/// <summary>
/// The engine's part: builds the scene, sets serialized fields as Unity's loader does, steps frames.
/// </summary>
public static class Scene
{
	public const float Frame = 0.125f;
	public static GamePlayerEntity player;
	private static Transform center;
	private static readonly List<GameObject> objects = new();

	/// <summary>Replaces the last scene: game info, HUD, player at x = 0, monsters' center.</summary>
	public static void Build()
	{
		objects.ForEach(Object.DestroyImmediate);
		UserInfo.instance = new UserInfo();
		_SETTING.instance = new _SETTING();
		GameObject game = New("Game", 0f);
		game.AddComponent<GameInfo>();
		game.AddComponent<GameUIManager>();
		player = Prefab<GamePlayerEntity>("Player", 0f);
		player.gameObject.tag = "GAME_PLAYER";
		player.level = 3;
		player.dashSpeed = 20f;
		center = New("Center", 0f).transform;
	}

	public static GameMonsterEntity Monster(string name, int level, float x)
	{
		GameMonsterEntity monster = Prefab<GameMonsterEntity>(name + "(Clone)", x);
		GameObject root = New("root", x), collider = New("collider", x);
		root.transform.parent = monster.transform;
		collider.transform.parent = root.transform;
		collider.AddComponent<Collider2D>();
		Set(monster, "level", level);
		monster.Initialize(center, new Vector3(2f, 2f, 1f));
		return monster;
	}

	public static T Item<T>(float x) where T : GameObtainableOrigin, new()
	{
		T item = Prefab<T>("Jelly", x);
		Set(item, "obtainMoveTime", 1f);
		Set(item, "initDropTimeSpan", 0.5f);
		Set(item, "beizerCurvePoint", new[] { Vector3.zero, Vector3.zero, new Vector3(5f, 10f, 1f), Vector3.zero, Vector3.zero });
		return item;
	}

	public static void Run(float seconds)
	{
		for(float time = 0f; time < seconds; time += Frame)
		{
			Engine.Step(Frame);
		}
	}

	private static T Prefab<T>(string name, float x) where T : MonoBehaviour, new()
	{
		GameObject gameObject = New(name, x);
		gameObject.AddComponent<Animator>();
		gameObject.AddComponent<Collider2D>();
		return gameObject.AddComponent<T>();
	}

	private static GameObject New(string name, float x)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, 0f, 0f);
		objects.Add(gameObject);
		return gameObject;
	}

	private static void Set(object target, string field, object value)
	{
		FieldInfo info = null;
		for(System.Type type = target.GetType(); info == null; type = type.BaseType)
		{
			info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
		}
		info.SetValue(target, value);
	}
}

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		GamePlayerEntity player = Scene.player;
		UserInfo.instance.GetCharacterInfo().levels[PlayerCharacteristic.MAGNETIC] = 1;
		GameMonsterEntity small = Scene.Monster("Pufferfish", 1, 9f), big = Scene.Monster("Shark", 5, 12f);
		WriteLine($"1 {small.name} in {small.transform.parent.name}, idle {small.IsState("idle", "Base Layer")}; {big.name} danger {big.IsState("danger", "Base Layer")}");
		GameInfo.instance.isPaused = true;
		Print("3 paused", small, 0.5f);
		GameInfo.instance.isPaused = false;
		Print("2 pulled, eaten, 0.5 s later hidden", small, 0.75f);
		GameMonsterEntity dashed = Scene.Monster("Shrimp", 0, 30f), bumped = Scene.Monster("Shrimp", 0, 35f);
		Scene.Run(Scene.Frame);
		player.isDashing = true;
		player.OnEatingColliderEnter(dashed);
		player.isDashing = false;
		bumped.OnBeingCollided();
		Print("5 dash knock", dashed, 0.5f);
		dashed.Clear();
		Print("8 cleared", dashed, 0f);
		Print("6 collision knock, 1.5 s later", bumped, 1f);
		WriteLine($"7 {big.name} jelly {big.GetJellyFishDrop()}, weight {big.GetWeightGain()} at stage 1");
		player.stageIndex = 2;
		WriteLine($"7 {big.name} jelly {big.GetJellyFishDrop()}, weight {big.GetWeightGain()} at stage 3");
		player.transform.position = new Vector3(60f, 0f, 0f);
		Print("4 passed by", big, Scene.Frame);
		GameObtainableOrigin drop = Scene.Item<GameObtainableOrigin>(60f);
		drop.Initialize(4f, 0.25f);
		Print("9 dropped from x 60", drop, 1f);
		drop.OnTriggerEnter2D(player.collider2D);
		Scene.Run(0.5f);
		player.transform.position = new Vector3(70f, 0f, 0f);
		Print("10 picked up", drop, 0.5f);
		Scene.Item<GameObtainableEntity>(0f).InitializeSimple(new Vector3(75f, 5f, 0f), 3);
		Scene.Item<GameObtainableEntity>(0f).InitializeSimple(new Vector3(80f, 2f, 0f), 5);
		Scene.Run(1f);
		WriteLine($"11 jellies of 3 and 5 counted: {GameUIManager.instance.jellyCount}");
	}

	private static void Print(string job, GameEntity entity, float seconds)
	{
		Scene.Run(seconds);
		Animator animator = entity.GetComponent<Animator>();
		Vector3 at = entity.transform.position;
		WriteLine($"{job}: x {at.x:0.#;-0.#;0} y {at.y:0.#;-0.#;0} shown {entity.gameObject.activeSelf} speed {animator.speed} eaten {animator.GetBool("eaten")} flying {animator.GetBool("flying")} danger {animator.GetBool("danger")} dash hits {UserInfo.instance.missionCount.GetValueOrDefault(MissionType.COUNT_DASHHIT)}");
	}
}
