/*
 * Moves collectible items. GameObtainableOrigin slides an item sideways for a set time after a
 * delay, then on touching the player flies it along a jittered spline that follows the player.
 * GameObtainableEntity builds its spline in InitializeSimple from its distance to a fixed target,
 * follows only the player's x, and on arrival adds its jelly to the UI and destroys itself.
 */
using UnityEngine;

public class GameObtainableOrigin : GameEntity 
{
	[SerializeField]protected float obtainMoveTime;
	private static float recentlyLaunchedTime = 0f;

	[SerializeField]private float initDropTimeSpan = 0f;
	private float initDropTimer = 0f;
	private float initDropDelay = 0f;
	[SerializeField]private ObtainableType type;
	[SerializeField]protected Vector3[] beizerCurvePoint;
	private float speedX = 0f;
	private bool isDropOngoing = false;
	[SerializeField]protected LeanTweenType easeType = LeanTweenType.easeInQuad;

	private void StopDropMoving()
	{
		speedX = 0f;
		initDropTimer = 0f;
		isDropOngoing = false;
	}

	public void Initialize(float disp, float delay)
	{
		// The speed makes the item cover disp over initDropTimeSpan, so initDropTimeSpan must be
		// above zero; for example, disp 6 with a span of 0.5 gives 12 units per second.
		speedX = disp / initDropTimeSpan;
		isDropOngoing = true;
		initDropTimer = 0f;
		initDropDelay = delay;
	}

	protected void Move()
	{
		transform.position += Vector3.right * speedX * Time.deltaTime;
	}

	private void Update()
	{
		if(isDropOngoing)
		{
			initDropTimer += Time.deltaTime;
			// The delay comes first, then movement: with delay 0.2 and span 0.5, the item waits
			// until 0.2 s, moves until 0.7 s, then stops and resets.
			if(initDropTimer > initDropDelay + initDropTimeSpan)
			{
				StopDropMoving();
			}
			else if(initDropTimer > initDropDelay)
			{
				Move();
			}
		}
	}

	public override void OnCollideWithOther(GameObject collidedObject)
	{
		if(collidedObject.tag == "GAME_PLAYER")
		{
			SetBoolean("obtain", true);
			
			Vector3 target = DetermineTargetPosition(type);
			
			// The last two control points both become the target, so the spline ends there.
			beizerCurvePoint[beizerCurvePoint.Length - 1] = beizerCurvePoint[beizerCurvePoint.Length - 2] = target;

			Vector3[] modifiedPoint = beizerCurvePoint.Clone() as Vector3[];
			for(int i = 0; i < modifiedPoint.Length; i++)
			{
				// Each point's z serves as a jitter radius: x and y both shift by the same random
				// amount within plus or minus z, and z is zeroed on the clone only.
				float rand = Random.Range(-modifiedPoint[i].z, modifiedPoint[i].z);
				modifiedPoint[i].Set(modifiedPoint[i].x + rand, modifiedPoint[i].y + rand, 0f);
			}
			recentlyLaunchedTime = Time.time;
			LeanTween.moveSplineLocal(gameObject, modifiedPoint, obtainMoveTime).setOnComplete(OnObtainEnd).setOnUpdate(UpdatePosition).setEase(easeType);
			StopDropMoving();
		}
	}
	
	public virtual void UpdatePosition(Vector3 relative)
	{
		// Spline positions are treated as offsets from the player, so the item keeps up with a
		// moving player.
		transform.position = GamePlayerEntity.instance.GetTransform().position + relative;
	}
	
	
	protected virtual void OnObtainEnd()
	{
	}
	
	protected virtual Vector3 DetermineTargetPosition(ObtainableType type)
	{
		return Vector3.zero;
	}

	public override bool IsAlreadyCollided()
	{
		if(animator.GetBool("obtain")) return true;
		if(IsState("objectObtain", "Base Layer")) return true;

		return false;
	}

	public float GetDropDelay()
	{
		return initDropDelay;
	}
}

public class GameObtainableEntity : GameObtainableOrigin 
{
	private static float recentlyLaunchedTime = 0f;
	private int jelly;

	public void InitializeSimple(Vector3 position, int _jelly)
	{
		jelly = _jelly;
		transform.position = position;
		gameObject.SetActive(true);
		
		Vector3 target = DetermineTargetPosition();
		
		float disp = Mathf.Abs(GamePlayerEntity.instance.GetDistanceFrom(position));
		Vector3[] modifiedPoint = beizerCurvePoint.Clone() as Vector3[];
		// The first two points sit at x equal to the distance from the player at spawn height,
		// inner points are offsets from there, and the last two points are the fixed target.
		modifiedPoint[0] = modifiedPoint[1] = new Vector3(disp, transform.position.y, 0f);
		
		for(int i = 2; i < beizerCurvePoint.Length-2; i++)
		{
			modifiedPoint[i] = new Vector3(disp + beizerCurvePoint[i].x, transform.position.y + beizerCurvePoint[i].y, beizerCurvePoint[i].z);
		}
		
		modifiedPoint[modifiedPoint.Length - 1] = modifiedPoint[modifiedPoint.Length - 2] = target;
		
		for(int i = 0; i < modifiedPoint.Length; i++)
		{
			float rand = Random.Range(-modifiedPoint[i].z, modifiedPoint[i].z);
			modifiedPoint[i].Set(modifiedPoint[i].x + rand, modifiedPoint[i].y + rand, 0f);
		}
		
		recentlyLaunchedTime = Time.time;
		
		LeanTween.moveSplineLocal(gameObject, modifiedPoint, obtainMoveTime).setOnComplete(OnObtainEnd).setOnUpdate(UpdatePosition).setEase(easeType);
	}
	
	public override void UpdatePosition(Vector3 relative)
	{
		// Only the player's x is added, so the spline's y values stay absolute.
		transform.position = Vector3.right * GamePlayerEntity.instance.GetTransform().position.x + relative;
	}

	private Vector3 DetermineTargetPosition()
	{
		return new Vector3(46f, 43.5f,  0f);
	}
	public override void OnCollideWithOther(GameObject collidedObject)
	{
	}
	public override void OnTriggerEnter2D(Collider2D other)
	{

	}

	protected override void OnObtainEnd()
	{
		// Credits the jelly set in InitializeSimple once the tween finishes.
		GameUIManager.instance.UpdateJellyCount(jelly, false);
		DestroySelf();
	}
}
