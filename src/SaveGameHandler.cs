using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

/// <summary>
/// The player's save: achievements, scores by key, money, levels, the garage and the last bonus
/// time. Loaded from the local file in Awake, so it is ready before any Achievement is built;
/// copied to and from the Google Play cloud slot on request.
/// </summary>
public class SaveGameHandler : MonoBehaviour, OnStateLoadedListener
{
	[System.Serializable]
	public class SaveData
	{
		public int money;
		public int playerLevel = 1;
		public int boostLevel;
		public int equippedVehicle;
		public string lastLoginDate = new System.DateTime(2000, 1, 1).ToString();
		public List<Achievements> achievements = new List<Achievements>();
		public Dictionary<string, int> scores = new Dictionary<string, int>();
		public List<CarInfo> cars = new List<CarInfo>();
	}

	public static SaveGameHandler instance;

	public SaveData data;

	const int CloudSlot = 0;
	static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

	string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "save.json"); }
	}

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		data = File.Exists(FilePath) ? JsonSerializer.Deserialize<SaveData>(File.ReadAllText(FilePath), Json) : new SaveData();
	}

	/// <summary>
	/// A record with a null name when the achievement was never saved.
	/// </summary>
	public Achievements GetAchievement(string name)
	{
		return data.achievements.Find(a => a.name == name);
	}

	public void AddAchievement(Achievements achievement)
	{
		data.achievements.Add(achievement);
	}

	public void EditAchievement(string name, bool unlocked, int progress)
	{
		int i = data.achievements.FindIndex(a => a.name == name);
		if (i < 0)
		{
			return;
		}
		Achievements edited = data.achievements[i];
		edited.unlocked = unlocked;
		edited.progress = progress;
		data.achievements[i] = edited;
	}

	public int GetScore(string key)
	{
		int value;
		return data.scores.TryGetValue(key, out value) ? value : 0;
	}

	/// <summary>
	/// With onlyHigher a lower value leaves the best one; save writes the file at once.
	/// </summary>
	public void SetScore(string key, int value, bool onlyHigher = true, bool save = false)
	{
		if (!onlyHigher || !data.scores.ContainsKey(key) || value > data.scores[key])
		{
			data.scores[key] = value;
		}
		if (save)
		{
			SaveLocal();
		}
	}

	public void IncrementMoney(int amount)
	{
		data.money += amount;
	}

	public int GetPlayerLevel()
	{
		return data.playerLevel;
	}

	public int GetBoostLevel()
	{
		return data.boostLevel;
	}

	/// <summary>
	/// The garage entry of every car in the car data, made on first ask from its default paint;
	/// the first car comes unlocked.
	/// </summary>
	List<CarInfo> Cars
	{
		get
		{
			Car[] cars = ControlScript.Instance.carData.cars;
			for (int i = data.cars.Count; i < cars.Length; i++)
			{
				data.cars.Add(new CarInfo { name = cars[i].name, unlocked = i == 0, currentColour = cars[i].GetDefaultColour.name, paintType = PaintType.basic });
			}
			return data.cars;
		}
	}

	public CarInfo GetCar()
	{
		return Cars[data.equippedVehicle];
	}

	public CarInfo GetCar(Vehicles vehicle)
	{
		Car car = System.Array.Find(ControlScript.Instance.carData.cars, c => c.GetVehicleType == vehicle);
		return Cars.Find(c => c.name == car.name);
	}

	public int GetEquippedVehicle()
	{
		return data.equippedVehicle;
	}

	/// <summary>
	/// The car driven most often; the equipped one while none has been driven more.
	/// </summary>
	public CarInfo GetPopularCar()
	{
		CarInfo popular = GetCar();
		foreach (CarInfo car in Cars)
		{
			if (car.timesUsed > popular.timesUsed)
			{
				popular = car;
			}
		}
		return popular;
	}

	/// <summary>
	/// Gives back its default paint to every car whose paint the car data no longer knows.
	/// </summary>
	public void ResetColour()
	{
		CarData carData = ControlScript.Instance.carData;
		foreach (CarInfo info in Cars)
		{
			if (info.currentColour != "Custom" && carData.GetColour(info.currentColour) == Color.clear && carData.GetPattern(info.currentColour) == null)
			{
				info.currentColour = carData.GetCarFromName(info.name).GetDefaultColour.name;
				info.paintType = PaintType.basic;
			}
		}
		SaveLocal();
	}

	public string GetLastLoginDate()
	{
		return data.lastLoginDate;
	}

	public void SetLastLoginDate(string date)
	{
		data.lastLoginDate = date;
		SaveLocal();
	}

	/// <summary>
	/// Writes the save file, and with cloud set also copies it to the cloud slot.
	/// </summary>
	public void SaveLocal(bool cloud = false)
	{
		File.WriteAllText(FilePath, JsonSerializer.Serialize(data, Json));
		if (cloud && Social.localUser.authenticated)
		{
			SaveToCloud(false);
		}
	}

	/// <summary>
	/// With notify set, the loading note is closed when the cloud answers.
	/// </summary>
	public void SaveToCloud(bool notify)
	{
		notifyCloud = notify;
		PlayGamesPlatform.Instance.UpdateState(CloudSlot, Encoding.UTF8.GetBytes(JsonSerializer.Serialize(data, Json)), this);
	}

	bool notifyCloud;

	public void LoadFromCloud()
	{
		notifyCloud = true;
		PlayGamesPlatform.Instance.LoadState(CloudSlot, this);
	}

	public void OnStateLoaded(bool success, int slot, byte[] cloudData)
	{
		if (success && cloudData != null)
		{
			data = JsonSerializer.Deserialize<SaveData>(Encoding.UTF8.GetString(cloudData), Json);
			SaveLocal();
		}
		CloseNote();
	}

	public void OnStateSaved(bool success, int slot)
	{
		CloseNote();
	}

	void CloseNote()
	{
		if (notifyCloud)
		{
			MainUIControler.Instance.CloseNote();
		}
	}
}
