using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The user's character, its buddies and the mission counts.
/// </summary>
public class UserInfo
{
	public static UserInfo instance = new UserInfo();

	public List<CharacterInfo> buddies = new List<CharacterInfo>();
	public Dictionary<MissionType, int> missionCount = new Dictionary<MissionType, int>();
	private CharacterInfo character = new CharacterInfo();

	public CharacterInfo GetCharacterInfo()
	{
		return character;
	}

	public int GetBuddyValueTotal(PlayerCharacteristic characteristic)
	{
		return buddies.Sum(buddy => buddy.GetValue(characteristic));
	}

	/// <summary>Counts one more of the mission.</summary>
	public void UpdateMissionCount(MissionType type, float value)
	{
		missionCount[type] = missionCount.GetValueOrDefault(type) + 1;
	}
}

public class CharacterInfo
{
	public Dictionary<PlayerCharacteristic, int> levels = new Dictionary<PlayerCharacteristic, int>();

	public int GetValue(PlayerCharacteristic characteristic)
	{
		return levels.GetValueOrDefault(characteristic);
	}
}
