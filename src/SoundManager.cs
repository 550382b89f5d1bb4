/*
 * Plays background music and sound effects through three AudioSources: BGM, one-shot SE and
 * looping SE. Awake maps each inspector SoundPackage to a Sounds value by parsing its Key, and
 * every SE call looks sounds up in that map. BGM clips are loaded from Resources by Musics name,
 * and fades run through iTween calling OnBGMFade. The enabled flags only block new playback.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[Serializable]
public class SoundPackage
{
	public string Key;
	public AudioClip Sound;//サウンド.
	public float Volume = 1.0f;//ボリューム.
}
/// <summary>
/// Sound manager.
/// </summary>
public class SoundManager : MonoBehaviour {
	//mp3はロードが異常に遅いので使用しないこと.
	public GUIStyle Back;
	
	public AudioSource BGMPlayer;//BGMを鳴らす.
	public AudioClip	 BGMClip;
	public AudioSource SEPlayer;//SE鳴らす.
	public AudioSource LoopSEPlayer;//Loop音を鳴らす.
	public SoundPackage[] SoundList;//サウンド.
	public MusicPackage[] MusicList;//BGM.
	public Dictionary<Sounds, SoundPackage> mSoundList;
	public Dictionary<Musics, MusicPackage> mMusicsList;
	public bool IsSEEnabled = true;//SEフラグ.
	public bool IsBGMEnabled = true;//BGMフラグ.
	public Musics LastMusic;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		mSoundList = new Dictionary<Sounds, SoundPackage>();
		foreach(SoundPackage package in this.SoundList)
		{
			try
			{
				// A key that does not parse, or that repeats an earlier key, throws. The error is
				// caught, the key is logged and that package is skipped.
				mSoundList.Add((Sounds)Enum.Parse(typeof(Sounds), package.Key), package);
			}
			catch
			{
				Debug.LogError(package.Key);
			}
		}
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		SEPlayer.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
	}
	
	public void Vibrate()
	{
		// Updates mVibeTime at most once per 0.3 s of game time.
		if(Time.time - this.mVibeTime > 0.3f)
		{
			this.mVibeTime = Time.time;
		}
	}
	
	public float mVibeTime;

	private Coroutine mLoopSEStop;
	
	/// <summary>
	/// BGM.
	/// </summary>
	public void PlayBGM(Musics clipIndex, bool loop, float fade)
	{
		// Set before the enabled check, so it holds the latest request even when nothing plays.
		this.LastMusic = clipIndex;
		if(!this.IsBGMEnabled)return;
		
		StartCoroutine(this.PlayBGMCoroutine(clipIndex, loop, fade));
	}
	
	private IEnumerator PlayBGMCoroutine(Musics clipIndex, bool loop, float fade)
	{
		this.BGMPlayer.volume = 1;
		// With fade 2, the volume drops from 1 to 0 over 1 s, then the clip is swapped and the
		// volume rises from 0 to 1 over 1 s. With fade 0, the swap is instant at full volume.
		if(fade != 0)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "OnBGMFade", "easetype", iTween.EaseType.linear, "time", fade / 2));
			yield return new WaitForSeconds(fade / 2);
		}

		this.BGMPlayer.Stop();
		
		// The previous clip is unloaded before the next one is loaded, so only one BGM clip stays
		// loaded from this path.
		if(BGMClip != null)
		Resources.UnloadAsset(BGMClip);
		// The path uses the enum value's name under "GameMusics/2D/".
		BGMClip = (AudioClip)Resources.Load("GameMusics/2D/" + clipIndex);

		this.BGMPlayer.clip = BGMClip;
		this.BGMPlayer.loop = loop;
		this.BGMPlayer.Play();

		if(fade != 0)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "OnBGMFade", "easetype", iTween.EaseType.linear, "time", fade / 2));
		}
	}
	
	public void OnBGMFade(float v)
	{
		this.BGMPlayer.volume = v;
	}
	
	public void StopBGM(float fadeTime)
	{
		// Only fades the volume to 0 and leaves BGMPlayer playing; StopBGM() halts it.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "OnBGMFade", "easetype", iTween.EaseType.linear, "time", fadeTime));
	}
	public void PlayBGM(Musics clipIndex)
	{
		this.PlayBGM(clipIndex, true, 0);
	}
	
	public void PlayBGM(Musics clipIndex, float fade)
	{
		this.PlayBGM(clipIndex, true, fade);
	}
	
	public void StopBGM()
	{
		this.BGMPlayer.Stop();
	}
	
	public void PlaySE(string index)
	{
		this.PlaySE(index, 1);
	}
	
	public void PlaySE(string index, float pitch)
	{
		if(!string.IsNullOrEmpty(index))
		{
			try
			{
				// Names that are not Sounds values throw in Enum.Parse and are ignored; null or
				// empty names are skipped before that.
				this.PlaySE((Sounds)Enum.Parse(typeof(Sounds), index), pitch);
			}
			catch
			{
			}
		}
	}
	
	public void PlaySE(Sounds index)
	{
		this.PlaySE (index, 1);
	}
	
	/// <summary>
	/// SE.
	/// </summary>
	public void PlaySE(Sounds index, float pitch)
	{
		if(!this.IsSEEnabled)return;
		
		this.SEPlayer.pitch = pitch;
		// The indexer throws if this sound was not registered in Awake.
		var package = this.mSoundList[index];
		this.SEPlayer.volume = package.Volume;
		this.SEPlayer.PlayOneShot(package.Sound);
	}
	
	/// <summary>
	/// Loop SE.
	/// </summary>
	public void PlayLoopSE(Sounds index, int amount)
	{
		// Runs for a whole number of clip lengths, so a 0.5 s clip with amount 4 stops after 2 s.
		this.PlayLoopSE(index, this.mSoundList[index].Sound.length * amount);
	}
	
	public void PlayLoopSE(Sounds index)
	{
		// -1 means loop until StopLoopSE() is called.
		this.PlayLoopSE(index, -1f);
	}
	
	public void PlayLoopSE(Sounds index, float time)
	{
		if(!this.IsSEEnabled)return;
		this.LoopSEPlayer.pitch = 1;
		this.LoopSEPlayer.loop = true;
		this.LoopSEPlayer.clip = this.mSoundList[index].Sound;
		var package = this.mSoundList[index];
		this.LoopSEPlayer.volume = package.Volume;
		// A stop still pending from an earlier timed loop sound must not end this one.
		if(mLoopSEStop != null) StopCoroutine(mLoopSEStop);
		this.LoopSEPlayer.Play();
		
		// Only a time above -1 schedules a stop; -1 keeps the loop running.
		if(time > -1)
		{
			mLoopSEStop = StartCoroutine(this.StopLoopSE(time));
		}
	}
	
	private IEnumerator StopLoopSE(float time)
	{
		yield return new WaitForSeconds(time);
		this.LoopSEPlayer.Stop();
	}
	
	public void StopLoopSE()
	{
		this.LoopSEPlayer.Stop();
	}
}
