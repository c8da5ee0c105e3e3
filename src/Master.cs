using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The game's shared data: sounds, the player's gems and stars, units, enemies and quests.
/// </summary>
public static class Master {
	public static class Audio {
		/// <summary>
		/// Plays sounds/&lt;name&gt; from Resources; a volume below 0 plays at full volume.
		/// </summary>
		public static void PlaySound(string name, float volume = -1) {
			AudioClip clip = Resources.Load<AudioClip>("sounds/" + name);
			if (clip == null) {
				Debug.Log("NO SOUND " + name);
				return;
			}
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume < 0 ? 1 : volume);
		}
	}

	public static class Stats {
		/// <summary>
		/// Kept under "Coins", the key game_controller.get_money_unit reads.
		/// </summary>
		public static ObscuredInt Gem {
			get { return PlayerPrefs.GetInt("Coins"); }
			set { PlayerPrefs.SetInt("Coins", value); }
		}
		public static ObscuredInt Star {
			get { return PlayerPrefs.GetInt("Stars"); }
			set { PlayerPrefs.SetInt("Stars", value); }
		}
	}

	public static class UnitData {
		public class Unit {
			public string ID;
			public string UnitName;
			public Unit(string ID, string UnitName) { this.ID = ID; this.UnitName = UnitName; }
		}
		public static List<Unit> listUnitData = new List<Unit>() {
			new Unit("1", "Unit 1"), new Unit("2", "Unit 2"), new Unit("3", "Unit 3"),
			new Unit("4", "Unit 4"), new Unit("5", "Unit 5")
		};
		public static Unit GetUnitDataWithUpgradeByID(string id) {
			return listUnitData.Find(u => u.ID == id);
		}
	}

	public static class EnemyData {
		public class Enemy {
			public string ID;
			public string EnemyName;
			public Enemy(string ID, string EnemyName) { this.ID = ID; this.EnemyName = EnemyName; }
		}
		public static List<Enemy> listEnemyData = new List<Enemy>() {
			new Enemy("1", "Zombie 1"), new Enemy("2", "Zombie 2"), new Enemy("3", "Zombie 3"),
			new Enemy("4", "Zombie 4"), new Enemy("5", "Zombie 5")
		};
		public static Enemy GetEnemyDataByID(string id) {
			return listEnemyData.Find(e => e.ID == id);
		}
	}

	public static class QuestData {
		/// <summary>
		/// Advances the quest's kept progress by one when is_add_one, else by value.
		/// </summary>
		public static void IncreaseProgressValue(string quest_id, int value, bool is_add_one) {
			string key = "QUEST_PROGRESS_" + quest_id;
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + (is_add_one ? 1 : value));
		}
	}
}
