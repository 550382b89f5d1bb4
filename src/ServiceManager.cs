/*
 * Holds the game's online service objects and gives key-value access to saved data. Awake creates
 * the Android versions of the Facbook, GooglePlus and GameCenter services plus a GooglePlus-backed
 * achievement service. It then initializes Facbook and GooglePlus; the daily present, delivery,
 * ranking, Twitter and Line fields are not set here. Save writes only when commit is true, and
 * Load does nothing.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

public class ServiceManager : SaveLoadMonoBehaviour
{
	public DailyPresentService DailyPresent;
	public DeliveryService Delivery;
	public RankingService Ranking;
	public FacbookService Facbook;
	public TwitterService Twitter;
	public LineService Line;
	public GooglePlusService GooglePlus;
	public GameCenterService GameCenter;
	public AchievementService Achievement;
	
	public const string Server = "http://services.studio.example";
	
	void Awake()
	{
		this.Facbook = new FacbookServiceForAndroid();
		this.GooglePlus = new GooglePlusServiceForAndroid();
		this.GameCenter = new GameCenterServiceForAndroid();
		this.Achievement = new AchievementWithGooglePlus();
		this.Facbook.Initialize();
		this.GooglePlus.Initialize();
	}

	void OnApplicationPause1(bool pause)
	{
		if(pause)
		{
		}
	}

	public override void Save (bool commit)
	{
		if(commit)
		{
			SaveData();
		}
	}
	
	public override void Load ()
	{
	}
	
	public T GetSaveData<T>(string key, T defaultValue)
	{
		return this.GetData<T>(key);
	}
	
	public void SetSaveData(string key, object value)
	{
		SetData(key, value);
	}

}
