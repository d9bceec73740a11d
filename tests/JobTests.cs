using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	private readonly GamePlayerEntity player;

	public JobTests()
	{
		Scene.Build();
		player = Scene.player;
	}

	private static void Magnet(int level)
	{
		UserInfo.instance.GetCharacterInfo().levels[PlayerCharacteristic.MAGNETIC] = level;
	}

	private static bool ColliderOn(GameEntity monster)
	{
		return monster.transform.Find("root").Find("collider").collider2D.enabled;
	}

	private static float X(GameEntity entity)
	{
		return entity.transform.position.x;
	}

	[Fact]
	public void Spawn()
	{
		var small = Scene.Monster("Pufferfish", 1, 20f);
		Assert.Equal("Pufferfish", small.name);
		Assert.Equal("Center", small.transform.parent.name);
		Assert.Equal(2f, small.transform.localScale.x);
		Assert.True(small.IsState("idle", "Base Layer") && ColliderOn(small));
		Assert.True(Scene.Monster("Shark", 5, 20f).IsState("danger", "Base Layer"));
	}

	[Fact]
	public void MagnetPullsSmallerMonstersIntoEating()
	{
		var small = Scene.Monster("Pufferfish", 1, 15f);
		var big = Scene.Monster("Shark", 5, 15f);
		Scene.Run(0.25f);
		Assert.Equal(15f, X(small));
		// One level reaches 10; 15 takes the character's level and a buddy's.
		Magnet(1);
		UserInfo.instance.buddies.Add(UserInfo.instance.GetCharacterInfo());
		Scene.Run(Scene.Frame);
		Assert.True(X(small) < 15f && X(big) == 15f);
		Scene.Run(0.75f);
		Assert.True(small.GetComponent<Animator>().GetBool("eaten") && small.gameObject.activeSelf && !ColliderOn(small));
		// Already eaten, it is not handed to the now dashing player.
		player.isDashing = true;
		Scene.Run(0.5f);
		Assert.False(small.gameObject.activeSelf);
		Assert.Empty(UserInfo.instance.missionCount);
	}

	[Fact]
	public void PauseFreezesMonsters()
	{
		Magnet(2);
		var monster = Scene.Monster("Pufferfish", 1, 15f);
		GameInfo.instance.isPaused = true;
		Scene.Run(0.5f);
		Assert.True(X(monster) == 15f && monster.GetComponent<Animator>().speed == 0f);
		GameInfo.instance.isPaused = false;
		Scene.Run(Scene.Frame);
		Assert.True(X(monster) < 15f && monster.GetComponent<Animator>().speed == 1f);
	}

	[Fact]
	public void DangerFollowsLevelAndPassedMonsterHides()
	{
		var monster = Scene.Monster("Shark", 5, 0f);
		Scene.Run(Scene.Frame);
		Assert.True(monster.GetComponent<Animator>().GetBool("danger"));
		player.level = 6;
		player.transform.position = new Vector3(41f, 0f, 0f);
		Scene.Run(Scene.Frame);
		Assert.False(monster.GetComponent<Animator>().GetBool("danger") || monster.gameObject.activeSelf);
	}

	[Fact]
	public void DashKnockCountsButCollisionDoesNot()
	{
		_SETTING.instance.monsterFlyingAngle = new Vector2(30f, 30f);
		_SETTING.instance.monsterFlyingSpeed = new Vector2(2f, 2f);
		var dashed = Scene.Monster("Shrimp", 0, 20f);
		var bumped = Scene.Monster("Shrimp", 0, 20f);
		player.isDashing = true;
		// Unseen before its first frame, or hidden, it is not knocked.
		player.OnEatingColliderEnter(dashed);
		Assert.Empty(UserInfo.instance.missionCount);
		Scene.Run(Scene.Frame);
		player.OnEatingColliderEnter(dashed);
		bumped.OnBeingCollided();
		Assert.False(ColliderOn(dashed) || ColliderOn(bumped));
		Scene.Run(1f);
		// 40 units along 30 degrees.
		Assert.Equal(20f, dashed.transform.position.y, 3);
		Assert.Equal(54.641f, X(bumped), 3);
		Scene.Run(0.5f);
		Assert.False(dashed.gameObject.activeSelf);
		player.OnEatingColliderEnter(dashed);
		Assert.Equal(1, UserInfo.instance.missionCount[MissionType.COUNT_DASHHIT]);
	}

	[Fact]
	public void RewardsAtThePlayersStage()
	{
		var monster = Scene.Monster("Pufferfish", 1, 20f);
		Assert.Equal(3, monster.GetJellyFishDrop());
		player.stageIndex = 4;
		Assert.Equal(16, monster.GetJellyFishDrop());
		Assert.Equal(8f, monster.GetWeightGain());
	}

	[Fact]
	public void ClearEndsFrames()
	{
		var monster = Scene.Monster("Shrimp", 0, 20f);
		Scene.Run(Scene.Frame);
		monster.OnBeingCollided();
		monster.Clear();
		Assert.False(monster.gameObject.activeSelf);
		// Unlike a hidden one, it gets no frames even when shown.
		monster.gameObject.SetActive(true);
		Scene.Run(Scene.Frame);
		Assert.Equal(20f, X(monster));
	}

	[Fact]
	public void DropSlidesAfterItsDelay()
	{
		var item = Scene.Item<GameObtainableOrigin>(0f);
		item.Initialize(4f, 0.25f);
		Scene.Run(0.25f);
		Assert.Equal(0f, X(item));
		Scene.Run(0.5f);
		Assert.Equal(4f, X(item));
		Scene.Run(0.5f);
		Assert.Equal(4f, X(item));
	}

	[Fact]
	public void PlayerTouchFliesItemToThePlayerOnce()
	{
		var item = Scene.Item<GameObtainableOrigin>(10f);
		item.OnTriggerEnter2D(Scene.Item<GameObtainableOrigin>(0f).collider2D);
		Scene.Run(0.5f);
		Assert.Equal(10f, X(item));
		item.OnTriggerEnter2D(player.collider2D);
		Scene.Run(0.5f);
		item.OnTriggerEnter2D(player.collider2D);
		player.transform.position = new Vector3(7f, 0f, 0f);
		Scene.Run(0.5f);
		Assert.Equal(7f, X(item), 3);
	}

	[Fact]
	public void JelliesFlyToTheCounter()
	{
		player.transform.position = new Vector3(10f, 0f, 0f);
		var jelly = Scene.Item<GameObtainableEntity>(0f);
		jelly.InitializeSimple(new Vector3(15f, 2f, 0f), 3);
		Scene.Item<GameObtainableEntity>(0f).InitializeSimple(new Vector3(5f, 4f, 0f), 5);
		Scene.Run(0.5f);
		Assert.Equal(0, GameUIManager.instance.jellyCount);
		Scene.Run(0.5f);
		Assert.Equal(8, GameUIManager.instance.jellyCount);
		Assert.Equal(56f, X(jelly), 3);
		Assert.Equal(43.5f, jelly.transform.position.y, 3);
		Assert.False(jelly.gameObject.activeSelf);
	}
}
