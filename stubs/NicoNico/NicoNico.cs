// Stand-in of the NicoNico live-broadcast SDK driven by src/NicoNicoUI.cs: enabled, no user ever
// signs in, publishing start and stop raise its events. Nothing is streamed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NicoNico
{
	public static readonly NicoNico SharedInstance = new NicoNico();

	public event Action<NicoNicoPublisher> ReadyForPublishing;
	public event Action StartedPublishing;
	public event Action StoppedPublishing;
	public event Action StartedRecording;
	public event Action StoppedRecording;

	public bool IsEnabled = true;
	public bool IsPublishing;
	public NicoNicoUser CurrentUser;
	public NicoNicoCamera Camera = new NicoNicoCamera();
	public NicoNicoPublisher Publisher = new NicoNicoPublisher();
	public string Title, Description;
	public List<string> Tags;

	public void Authenticate()
	{
	}

	public void ShowPublishView(string title, string description, List<string> tags)
	{
		Title = title;
		Description = description;
		Tags = tags;
		if (ReadyForPublishing != null)
			ReadyForPublishing(Publisher);
	}

	public void ShowPublishMenu()
	{
		IsPublishing = false;
		if (StoppedPublishing != null)
			StoppedPublishing();
	}

	internal void OnStarted()
	{
		IsPublishing = true;
		if (StartedPublishing != null)
			StartedPublishing();
	}
}

public class NicoNicoUser
{
	public string NickName = "";
}

public class NicoNicoCamera
{
	public float PreviewWidth, PreviewHeight, PreviewPositionX, PreviewPositionY;
}

public class NicoNicoPublisher
{
	public class VideoCompositionLayout
	{
		public enum Pattern { Overlay }

		public Pattern LayoutPattern;
		public Texture2D Background;
		public bool FlipX, FlipY;

		public VideoCompositionLayout(Pattern pattern, Texture2D background, bool flipX, bool flipY)
		{
			LayoutPattern = pattern;
			Background = background;
			FlipX = flipX;
			FlipY = flipY;
		}
	}

	public VideoCompositionLayout PublishVideoCompositionLayout;
	public Rect CommentStageRect;

	public void StartPublishing()
	{
		NicoNico.SharedInstance.OnStarted();
	}
}
