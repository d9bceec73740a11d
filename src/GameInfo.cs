using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The running game: pause, and the monsters' rewards from Resources/.
/// </summary>
public class GameInfo : MonoBehaviour
{
	public static GameInfo instance;

	public bool isPaused = false;
	private Dictionary<string, MonsterDataTranslated> monsterInfo = new Dictionary<string, MonsterDataTranslated>();

	private void Awake()
	{
		instance = this;
		Dictionary<string, List<int>> weights = ReadTable("WeightGain");
		foreach(KeyValuePair<string, List<int>> jelly in ReadTable("JellyFishDrop"))
		{
			monsterInfo[jelly.Key] = new MonsterDataTranslated(jelly.Value, weights[jelly.Key]) { name = jelly.Key };
		}
	}

	/// <summary>A row a monster: name, then its value at each of the five stages.</summary>
	private Dictionary<string, List<int>> ReadTable(string table)
	{
		return Resources.Load<TextAsset>(table).text.Trim().Split('\n').Skip(1).Select(line => line.Split(','))
			.Select(cell => new StageGeneralSerializable { name = cell[0], stage1 = cell[1], stage2 = cell[2], stage3 = cell[3], stage4 = cell[4], stage5 = cell[5] })
			.ToDictionary(row => row.name, row => new[] { row.stage1, row.stage2, row.stage3, row.stage4, row.stage5 }.Select(int.Parse).ToList());
	}

	public bool IsGamePaused()
	{
		return isPaused;
	}

	public MonsterDataTranslated GetMonsterInfo(string name)
	{
		return monsterInfo[name];
	}

	/// <summary>Told after each eat or knock.</summary>
	public void UpdatePlayerStatus(GamePlayerEntity player)
	{
	}
}
