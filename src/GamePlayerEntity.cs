using UnityEngine;

/// <summary>
/// The player, who runs toward +x and eats the monsters smaller than it.
/// </summary>
public class GamePlayerEntity : GameEntity
{
	public static GamePlayerEntity instance;

	public int level = 0;
	public int stageIndex = 0;
	public bool isDashing = false;
	public float dashSpeed = 0f;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
		isAlive = true;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public bool IsBigger(GameMonsterEntity monster)
	{
		return level > monster.GetLevel();
	}

	/// <summary>Positive when position is behind the player.</summary>
	public float GetDistanceFrom(Vector3 position)
	{
		return transform.position.x - position.x;
	}

	public bool IsDashState()
	{
		return isDashing;
	}

	public float GetCurrentDashSpeed(float rate)
	{
		return dashSpeed * rate;
	}

	public void OnEatingColliderEnter(GameMonsterEntity monster)
	{
		monster.OnBeingEaten(IsBigger(monster));
	}
}
