using UnityEngine;

/// <summary>
/// Game tuning.
/// </summary>
public class _SETTING
{
	public static _SETTING instance = new _SETTING();

	// Ranges from x to y: degrees, and a factor on the dash speed.
	public Vector2 monsterFlyingAngle = new Vector2(20f, 70f);
	public Vector2 monsterFlyingSpeed = new Vector2(1f, 1.5f);
	public float minimumDistanceMonsterPassby = 40f;
	// Per magnet level; past the 8 units where eating takes over.
	public float magneticForceDistance = 10f;
	public float magneticSpeed = 30f;
}
