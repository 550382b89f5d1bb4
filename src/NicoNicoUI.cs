/*
 * Shows start and stop buttons for NicoNico live publishing. They appear only on Japanese-language
 * systems where the shared NicoNico instance is enabled; otherwise every button is hidden. Start
 * subscribes this component to the instance's publish and record events, and OnDestroy
 * unsubscribes them. StartRecording authenticates and opens the publish view with localized text.
 * When the publisher reports ready, OnReadyForPublishing sets the layout, camera preview and
 * comment area, then starts publishing. Any started or stopped event flips the publishing flag and
 * swaps which button set is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public sealed class NicoNicoUI : MonoBehaviour
{
	[SerializeField]
	private GameObject[] startRecordingButtons;
	
	[SerializeField]
	private GameObject[] stopRecordingButtons;
	
	/// <summary>
	/// False shows the start buttons; true shows the stop buttons.
	/// </summary>
	private bool publishing;
	
	private float cameraPreviewSize;
	
	public Texture2D backgroundTexture;
	
	
	void HideButton()
	{
		foreach (var target in this.startRecordingButtons)
		{
			target.SetActive(false);
		}
		
		foreach (var target in this.stopRecordingButtons)
		{
			target.SetActive(false);
		}
	}
	
	void Start()
	{
		// The language check runs before NicoNico.SharedInstance is touched, so on other languages
		// Start never queries the instance.
		if(Application.systemLanguage != SystemLanguage.Japanese)
		{
			this.HideButton();
			return;
		}
		var sharedInstance = NicoNico.SharedInstance;
		if (!sharedInstance.IsEnabled)
		{
			this.HideButton();
			return;
		}
		
		this.publishing = false;
		this.ShowRecordingButton();
		
		this.PreparePublish();
		this.FlipTexture();
	}
	
	public void FlipTexture()
	{
	}
	/// <summary>
	/// iOS のバージョン.
	/// </summary>
	public static float iOSVersion
	{
		get
		{
			// The major version before the first dot is parsed, so 10.3 reads as 10; 0 is returned
			// when parsing fails.
			var version = -1F;
			var str = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
			float.TryParse(str.Split('.')[0], out version);
			return version;
		}
	}
	
	private void ShowRecordingButton()
	{
		foreach (var target in this.startRecordingButtons)
		{
			target.SetActive(!this.publishing);
		}
		
		foreach (var target in this.stopRecordingButtons)
		{
			target.SetActive(this.publishing);
		}
	}
	/// <summary>
	/// ニコ生の準備.
	/// </summary>
	private void PreparePublish()
	{
		var sharedInstance = NicoNico.SharedInstance;
		sharedInstance.ReadyForPublishing += this.OnReadyForPublishing;
		sharedInstance.StartedPublishing += this.OnStartedPublishing;
		sharedInstance.StoppedPublishing += this.OnStoppedPublishing;
		
		// Recording events reuse the publishing handlers, so the buttons follow either kind of
		// session.
		sharedInstance.StartedRecording += this.OnStartedPublishing;
		sharedInstance.StoppedRecording += this.OnStoppedPublishing;
	}
	void OnDestroy()
	{
		this.UnregisterCallbacks();
	}
	/// <summary>
	/// Unregister Callbacks.
	/// </summary>
	private void UnregisterCallbacks()
	{
		var sharedInstance = NicoNico.SharedInstance;
		sharedInstance.ReadyForPublishing -= this.OnReadyForPublishing;
		sharedInstance.StartedPublishing -= this.OnStartedPublishing;
		sharedInstance.StoppedPublishing -= this.OnStoppedPublishing;
		
		sharedInstance.StartedRecording -= this.OnStartedPublishing;
		sharedInstance.StoppedRecording -= this.OnStoppedPublishing;
	}
	/// <summary>
	/// 記録開始.
	/// </summary>
	public void StartRecording()
	{
		var sharedInstance = NicoNico.SharedInstance;
		sharedInstance.Authenticate();
		// CurrentUser is read right after Authenticate. When it is null or has an empty nickname,
		// the generic localized title is used.
		var user = sharedInstance.CurrentUser;

		var title = Localize.Format(Strings.LK_NICO_TITLE);
		if (user != null && user.NickName.Length > 0)
		{
			title = Localize.Format(Strings.LK_NICO_USER, user.NickName);
		}
		
		List<string> communities = new List<string> { "sm9" };
		// 番組の説明文
		var description = Localize.Format(Strings.LK_NICO_DESC);
		
		// Tags come from one comma-separated localized string with no trimming. For example, "a,
		// b" yields "a" and " b".
		var tagArray = Localize.Format(Strings.LK_NICO_TAGS).Split(',');
		var tags = new List<String>(tagArray.Length);
		for(int i = 0; i < tagArray.Length; i++)
		tags.Add(tagArray[i]);
		
		// ニコ生の設定ビューを(番組のタイトルをデフォルト値として)表示
		sharedInstance.ShowPublishView
		(
			title,
			description,
			tags
		);
	}
	/// <summary>
	/// 記録停止.
	/// </summary>
	public void StopRecording()
	{
		NicoNico.SharedInstance.ShowPublishMenu();
	}
	/// <summary>
	/// Raises the ready for publishing event.
	/// </summary>
	private void OnReadyForPublishing(NicoNicoPublisher publisher)
	{
		var layout = new NicoNicoPublisher.VideoCompositionLayout(NicoNicoPublisher.VideoCompositionLayout.Pattern.Overlay, this.backgroundTexture, false, false);
		publisher.PublishVideoCompositionLayout = layout;
		
		cameraPreviewSize = 120;
		var sharedInstance = NicoNico.SharedInstance;
		// The preview is a 120x120 square at x = 2 and y = height - 320. On a 1136-pixel-high
		// screen that is y = 816.
		sharedInstance.Camera.PreviewHeight = sharedInstance.Camera.PreviewWidth = cameraPreviewSize;
		sharedInstance.Camera.PreviewPositionX = 2;
		sharedInstance.Camera.PreviewPositionY = Screen.height - cameraPreviewSize - 200;
		
		// Comments are kept out of the top 10% of the screen. On a 1136-pixel-high screen the rect
		// starts at 113.6 and is 1022.4 tall.
		var startOffset = Screen.height * 0.10f;
		sharedInstance.Publisher.CommentStageRect = new Rect(0, startOffset, Screen.width, Screen.height - startOffset);
		
		// Publishing starts only after the layout, camera and comment area are configured.
		sharedInstance.Publisher.StartPublishing();
	}
	/// <summary>
	/// Raises the started publishing event.
	/// </summary>
	private void OnStartedPublishing()
	{
		this.publishing = true;
		this.ShowRecordingButton();
	}
	/// <summary>
	/// Raises the stopped publishing event.
	/// </summary>
	private void OnStoppedPublishing()
	{
		this.publishing = false;
		this.ShowRecordingButton();
	}
}
