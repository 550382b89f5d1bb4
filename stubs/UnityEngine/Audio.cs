// Stand-in of the Unity engine: audio sources keep their settings and record what they play; nothing is heard.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
		public int samples { get; internal set; }
		public int channels { get; internal set; }
		public int frequency { get; internal set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return Create(name, lengthSamples, channels, frequency, stream);
		}

		// Channels, rate and length from a RIFF/WAVE header.
		internal static AudioClip FromWav(string name, byte[] b)
		{
			int channels = 1, rate = 44100, byteRate = 88200, data = 0;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
				int size = BitConverter.ToInt32(b, p + 4);
				if (id == "fmt " && p + 20 <= b.Length)
				{
					channels = BitConverter.ToInt16(b, p + 10);
					rate = BitConverter.ToInt32(b, p + 12);
					byteRate = BitConverter.ToInt32(b, p + 16);
				}
				else if (id == "data")
					data = size;
				if (size < 0)
					break;
				p += 8 + size + (size & 1);
			}
			var clip = Create(name, byteRate > 0 ? (int)((long)data * rate / byteRate) : 0, channels, rate, false);
			clip.length = byteRate > 0 ? (float)data / byteRate : 0;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public AudioVelocityUpdateMode velocityUpdateMode;
		[NonSerialized] bool playing;
		[NonSerialized] float startTime;

		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.time - startTime < clip.length / Math.Max(Math.Abs(pitch), 0.01f)); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			Played(clip);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Played(clip);
		}

		/// <summary>
		/// volumeScale is ignored in this stub, while Unity scales the one-shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Played(clip);
		}

		static void Played(AudioClip clip)
		{
			if (clip != null)
				Host.Record(Host.SoundsPlayed, clip.name, "Sound: " + clip.name);
		}
	}
}
