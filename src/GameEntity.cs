using UnityEngine;

/// <summary>
/// Base of everything in play that the player touches. Entities are reused, so DestroySelf only hides them.
/// </summary>
public class GameEntity : MonoBehaviour
{
	protected Animator animator;
	protected bool isAlive = false;

	protected virtual void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public bool IsAlive()
	{
		return isAlive;
	}

	public bool IsState(string state, string layer)
	{
		return animator.GetCurrentAnimatorStateInfo(0).IsName(layer + "." + state);
	}

	public void SetBoolean(string name, bool value)
	{
		animator.SetBool(name, value);
	}

	public void DestroySelf()
	{
		isAlive = false;
		MarkAsDestroyed();
		gameObject.SetActive(false);
	}

	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if(!IsAlreadyCollided())
		{
			OnCollideWithOther(other.gameObject);
		}
	}

	public virtual bool IsAlreadyCollided()
	{
		return false;
	}

	public virtual void OnCollideWithOther(GameObject collidedObject)
	{
	}

	public virtual void Clear()
	{
		DestroyImmediate(gameObject);
	}

	public virtual void MarkAsDestroyed()
	{
	}

	public virtual float GetDamage()
	{
		return 0f;
	}
}
