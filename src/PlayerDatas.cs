/*
 * Keeps the player's experience, coins, points and character index in EncryptedInt fields. They
 * are exposed as bindable int properties whose setters raise OnPropertyChanged with the new value.
 * Awake stores the latest instance in the static Instance. Load rebuilds each field from saved
 * data, and Save writes the plain values back.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

public class PlayerDatas : RuntimeData
{
	public static PlayerDatas Instance;
	
	private EncryptedInt expCount;
	private EncryptedInt coinCount;
	private EncryptedInt pointCount;
	private EncryptedInt characterIndex;
	
	void Awake()
	{
		Instance = this;
	}
	
	[BindableAttribute]
	public int Exp
	{
		get{return this.expCount.Value;}
		set{ 
			this.expCount.Value = value;
			this.OnPropertyChanged("Exp", value);
		}
	}
	
	[BindableAttribute]
	public int Coin
	{
		get{return this.coinCount.Value;}
		set{ 
			this.coinCount.Value = value;
			this.OnPropertyChanged("Coin", value);
		}
	}
	
	[BindableAttribute]
	public int Point
	{
		get{return this.pointCount.Value;}
		set{ 
			this.pointCount.Value = value;
			this.OnPropertyChanged("Point", value);
		}
	}
	
	[BindableAttribute]
	public int CharacterIndex
	{
		get{return this.characterIndex.Value;}
		set{ 
			this.characterIndex.Value = value;
			this.OnPropertyChanged("CharacterIndex", value);
		}
	}
	
	public override void Save(bool commit)
	{
		this.SetData("Exp", this.expCount.Value);
		this.SetData("Coin", this.coinCount.Value);
		this.SetData("Point", this.pointCount.Value);
		this.SetData("CharacterIndex", this.characterIndex.Value);
		if(commit)SaveData();
	}
	
	public override void Load()
	{
		this.expCount = new EncryptedInt(this.GetData<int>("Exp", 0));
		this.coinCount = new EncryptedInt(this.GetData<int>("Coin", 0));
		this.pointCount = new EncryptedInt(this.GetData<int>("Point", 0));
		// An unsaved character index loads as -1, while the other values default to 0.
		this.characterIndex = new EncryptedInt(this.GetData<int>("CharacterIndex", -1));
	}
}
