/*
 * Sound table asset. Each serialized InnerClass entry pairs a SOUND_TYPE (BGM or SE) with a key,
 * an asset path and a volume that defaults to 1. Param has only a getter, but it returns the array
 * itself, so callers can change its entries.
 */
using System;


public class SoundList : DataClassBase
{
	[Serializable]
	public class InnerClass
	{
		[UnityEngine.SerializeField]
		private SOUND_TYPE m_SoundType;
		public SOUND_TYPE SoundType {
			get { return this.m_SoundType; }
			set { this.m_SoundType = value; }
		}
		
		[UnityEngine.SerializeField]
		private string m_SoundKey = string.Empty;
		public string SoundKey {
			get { return this.m_SoundKey; }
			set { this.m_SoundKey = value; }
		}
		
		[UnityEngine.SerializeField]
		private string m_AssetPath = string.Empty;
		public string AssetPath {
			get { return this.m_AssetPath; }
			set { this.m_AssetPath = value; }
		}
		
		[UnityEngine.SerializeField]
		private float m_Volume = 1.0f;
		public float Volume {
			get { return this.m_Volume; }
			set { this.m_Volume = value; }
		}
	}
	
	[UnityEngine.SerializeField]
	private InnerClass[] m_Param;
	public InnerClass[] Param {
		get { return this.m_Param; }
	}
	
	
	public enum SOUND_TYPE
	{
		BGM = 0,
		SE ,
		/// <summary>
		/// Equals 2, the number of types declared before it.
		/// </summary>
		MAX_NUM,
	}
}
