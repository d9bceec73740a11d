/*
 * Drives a monster that drifts near the player. Initialize parents and scales it, picks a random
 * flight direction and plays "danger" or "idle" depending on whether the player is bigger. Each
 * frame, Update freezes the animator while the game is paused. Otherwise it flies the monster
 * away, leaves it alone while eaten, or pulls it toward a bigger player according to magnetic
 * level, and destroys it once it is too far away. OnBeingEaten and OnBeingCollided either launch
 * it flying or play the eaten animation, and each path schedules DestroySelf.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMonsterEntity : GameEntity 
{
	protected List<GameObtainableEntity> obtainableList;
	
	protected float initDropTimer = 0f;

	[SerializeField]protected int level = 0;
	protected MonsterDataTranslated monsterData;

	// for flying
	[SerializeField]private float angleToFly = 0f;
	[SerializeField]private float radius = 0f;
	/// <summary>
	/// Unit direction built from angleToFly, which Fly scales by flyingSpeed; for example, 90
	/// degrees gives (0, 1, 0), straight up.
	/// </summary>
	[SerializeField]private Vector3 speedCalculatedByAngle = Vector3.zero;
	[SerializeField]private float flyingSpeed;
	public bool isSmallCreated = false;

	protected bool isSeen = false;
	protected bool visibleCheck;

	[SerializeField]private SpriteRenderer myRenderer = null;
	private Collider2D myCollider;

	private static int droppedBoxes;
	private float speed = 100f;
	public float GetRadius()
	{
		return radius;
	}

	public virtual void Initialize(Transform center, Vector3 scale)
	{
		this.gameObject.SetActive(true);
		this.name = this.name.Replace("(Clone)", string.Empty);
		transform.parent = center;
		transform.localScale = scale;

		// The clip starts at a random fraction between 0 and 1 of its length, so spawned monsters
		// animate out of step.
		float randomStart = Random.Range(0f, 1f);
		if(animator == null)
		{
			animator = GetComponent<Animator>();
		}
	
	
		if(!GamePlayerEntity.instance.IsBigger(this))
		{
			animator.Play("danger", 0, randomStart);
		}
		else
		{
			animator.Play("idle", 0, randomStart);
		}
		
		isAlive = true;

		angleToFly = Random.Range(_SETTING.instance.monsterFlyingAngle.x, _SETTING.instance.monsterFlyingAngle.y);
		speedCalculatedByAngle = new Vector3(Mathf.Cos(Mathf.Deg2Rad * angleToFly), Mathf.Sin(Mathf.Deg2Rad * angleToFly), 0f);

		isSmallCreated = false;

		// The collider is found once under root/collider and cached, and each call re-enables it
		// after TriggerFly or OnBeingEaten has disabled it.
		if(myCollider == null)
		{
			myCollider = transform.Find("root").Find("collider").collider2D;
		}
		myCollider.enabled = true;
	}

	private void Start()
	{

	}

	public virtual bool IsVisible()
	{
		return isSeen;
	}

	// 비지블
	protected virtual void CheckPlayerSight()
	{
		// visibleCheck is always set true, so isSeen becomes true on the first Update and stays
		// true, which lets IsVisible pass in OnBeingEaten and OnBeingCollided.
		visibleCheck = true;
		if(visibleCheck && visibleCheck != isSeen)
		{
			isSeen = visibleCheck;
		}
	}

	private void MoveToward(Vector3 target, float dist)
	{
		transform.position = Vector3.MoveTowards(transform.position, target, dist);
	}

	protected virtual void Update()
	{
		if(animator == null)
		{
			animator = GetComponent<Animator>();
		}
		CheckPlayerSight();

		if(GameInfo.instance.IsGamePaused())
		{
			animator.speed = 0;				
			return;
		}
		else
		{
			animator.speed = 1;
		}


		if(isAlive)
		{
			int magnetlevel = 0 ;
			magnetlevel += UserInfo.instance.GetCharacterInfo().GetValue(PlayerCharacteristic.MAGNETIC);
			magnetlevel += UserInfo.instance.GetBuddyValueTotal(PlayerCharacteristic.MAGNETIC);
			// The flag is cleared once the flying state is reached, so the transition fires once,
			// while Fly keeps moving the monster as long as the flag or the state holds.
			if(animator.GetBool("flying") || IsState("flying", "Base Layer"))
			{					
				if(IsState("flying", "Base Layer"))
				{
					SetBoolean("flying", false);
				}
				Fly();
			}
			else if(IsState("eaten", "Base Layer"))
			{
			}else if(magnetlevel > 0)
			{
				var magneticLevelDist = magnetlevel * _SETTING.instance.magneticForceDistance;
				if(GamePlayerEntity.instance.IsBigger(this))
				{

					var distance = Vector3.Distance(GamePlayerEntity.instance.GetTransform().position, transform.position);
					if(distance < magneticLevelDist)
					{
						// Within 8 units a bigger player eats the monster directly, and
						// IsAlreadyCollided stops this from repeating once the monster is flying
						// or eaten.
						if(distance < 8f && !IsAlreadyCollided())
						{
							GamePlayerEntity.instance.OnEatingColliderEnter(this);
						}else
						{
							// Speed falls linearly with distance: magneticSpeed near zero, two
							// thirds of it at half the range, and a third of it at the edge.
							var mspeed = Mathf.Lerp(_SETTING.instance.magneticSpeed, _SETTING.instance.magneticSpeed/3, distance/magneticLevelDist);
							MoveToward(GamePlayerEntity.instance.GetTransform().position, mspeed * Time.deltaTime);
						}
					}
					
				}
			}

			if(GamePlayerEntity.instance.GetDistanceFrom(transform.position) > _SETTING.instance.minimumDistanceMonsterPassby)
			{
				DestroySelf();
			}
			if(!GamePlayerEntity.instance.IsBigger(this))
			{
				SetBoolean("danger", true);
			}
			else
			{
				SetBoolean("danger", false);
			}
		}
	}

	protected void Fly()
	{
		transform.position += speedCalculatedByAngle * flyingSpeed * Time.deltaTime;
	}

	protected virtual void Move()
	{
	}
	
	protected void LaunchItemReadyToGo(float elapsed)
	{
	}
	
	public override bool IsAlreadyCollided()
	{
		// Any state other than idle or danger counts as collided, and the flying and eaten bools
		// are checked too, so a monster counts as collided as soon as a flag is set.
		if(!IsState("idle", "Base Layer") 
			&& !IsState("danger", "Base Layer")) return true;


		if(animator.GetBool("flying") || IsState("flying", "Base Layer")) return true;

		if(animator.GetBool("eaten") || IsState("eaten", "Base Layer")) return true;

		return false;
	}

	private void TriggerFly(GamePlayerEntity player, bool dashed = true)
	{
		SetBoolean("flying", true);

		// The player's dash speed is scaled by a random factor from the settings range, and the
		// collider is disabled so that no further hits land before DestroySelf runs 1.5 seconds
		// later.
		flyingSpeed = player.GetCurrentDashSpeed(1f) * Random.Range(_SETTING.instance.monsterFlyingSpeed.x, _SETTING.instance.monsterFlyingSpeed.y);
		Invoke("DestroySelf", 1.5f);
		myCollider.enabled = false;
		if(dashed) UserInfo.instance.UpdateMissionCount(MissionType.COUNT_DASHHIT, 0f);
	}

	public void OnBeingEaten(bool eat)
	{
		GamePlayerEntity player = GamePlayerEntity.instance;
		
		if(player.IsAlive() && IsAlive() && IsVisible())
		{
			// A dashing player always knocks the monster flying, even when eat is false; otherwise
			// the monster is eaten only when eat is true, and player status is updated in either
			// case.
			if(player.IsDashState())
			{
				TriggerFly(player);
			}
			else if(eat)
			{
				SetBoolean("eaten", true);
				Invoke("DestroySelf", 0.5f);
				myCollider.enabled = false;
			}
			GameInfo.instance.UpdatePlayerStatus(player);
		}
	}

	public void OnBeingCollided()
	{
		GamePlayerEntity player = GamePlayerEntity.instance;
		if(player.IsAlive() && IsAlive() && IsVisible())
		{
			TriggerFly(player, false);
		}
	}

	

	public override void OnCollideWithOther(GameObject collidedObject)
	{
	}
	

	public override void Clear()
	{
		DestroyImmediate(gameObject);
	}

	public override void MarkAsDestroyed()
	{
	}

	public void GenerateDrops()
	{
	}

	protected virtual bool GetDroppedBoxType(ref ObtainableType _boxType)
	{
		return true;
	}

	protected void GenerateBoxDrop(ObtainableType _boxType, float disp, float delay)
	{
	}

	public virtual void DetermineCoinDrops(int goldAmount, ref int goldCoin, ref int silverCoin, ref int copperCoin)
	{
	}

	protected void GenerateObtainableObject(string obtainableName, float xPos, float delay)
	{
	}

	public int GetJellyFishDrop()
	{
		return GameInfo.instance.GetMonsterInfo(name).GetJellyFish();
	}

	public float GetWeightGain()
	{
		return GameInfo.instance.GetMonsterInfo(name).GetWeightGain();
	}

	public override float GetDamage()
	{
		return 0f;
	}

	public int GetLevel()
	{
		return level;
	}
}

public class MonsterDataTranslated
{
	public MonsterDataTranslated(List<int> jelly, List<int> weight)
	{
		jellyFishDrop = jelly;
		weightGain = weight;
	}

	public string name{get;set;}
	public List<int> jellyFishDrop{get;set;}
	public List<int> weightGain{get;set;}

	/// <summary>
	/// Returns the entry at the player's current stageIndex, so the list must hold an entry at that
	/// index.
	/// </summary>
	public int GetJellyFish(int stage = 0)
	{
		return jellyFishDrop[GamePlayerEntity.instance.stageIndex];
	}

	public float GetWeightGain(int stage = 0)
	{
		return weightGain[GamePlayerEntity.instance.stageIndex];
	}
}

public class StageGeneralSerializable
{
	public string name;
	public string stage1;
	public string stage2;
	public string stage3;
	public string stage4;
	public string stage5;
}
