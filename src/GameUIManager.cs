using UnityEngine;

/// <summary>
/// The game's HUD: the jelly counter.
/// </summary>
public class GameUIManager : MonoBehaviour
{
	public static GameUIManager instance;

	public int jellyCount = 0;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>Adds jelly to the count, or makes it the count when isTotal.</summary>
	public void UpdateJellyCount(int jelly, bool isTotal)
	{
		jellyCount = isTotal ? jelly : jellyCount + jelly;
	}
}
