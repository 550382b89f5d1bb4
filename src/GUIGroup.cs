/*
 * Scene-wide singleton that fades the screen through a full-screen sprite. Fade tweens the sprite
 * to opaque black over half of FadeTime and runs the first callback. It then fades back to clear
 * over the other half and runs the second, so a FadeTime of 1 gives 0.5 seconds each way.
 * IsFadeing is set when Fade begins and cleared when any fade-out ends.
 */
using UnityEngine;

/// <summary>
/// Gamecore/scene
/// </summary>
public class GUIGroup : Singleton<GUIGroup>
{
	/// <summary>
	/// The fade sprite.
	/// </summary>
	public tk2dBaseSprite FadeSprite;

	/// <summary>
	/// If this instance is fadeing.
	/// </summary>
	public bool IsFadeing;

	/// <summary>
	/// The fade time.
	/// </summary>
	public float FadeTime;


	public ShopPanel Shop;
	public StartupPanel Startup;
	public ResultPanel Result;
	public EventPanel Event;
	public EndingPanel Ending;

	public GameObject Advertisment;


	/// <summary>
	/// Initialize this instance.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		FadeSprite.gameObject.SetActive(false);
	}

    public void Fade(System.Action onFadeInComplete)
    {
        Fade(onFadeInComplete, () => { });
    }
	public void Fade(System.Action onFadeInComplete, System.Action onFadeOutComplete)
	{
		IsFadeing = true;
		FadeIn(onFadeInComplete, onFadeOutComplete);
	}

	void FadeIn(System.Action callback, System.Action callback2)
	{
		FadeSprite.color = new Color(0, 0, 0, 0);
		FadeSprite.gameObject.SetActive(true);
		// iTween calls the update and completion handlers by method name, so renaming them breaks
		// the fade. ignoretimescale keeps it running when Time.timeScale is 0.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", new Color(0, 0, 0, 0),
			"to", new Color(0, 0, 0, 1),
			"onupdate", "FadeColorUpdate",
			"oncomplete", "OnFadeInCompleted",
            "oncompleteparams", new object[] { callback, callback2 },
            "time", FadeTime / 2,
			"easetype", iTween.EaseType.linear,
			"ignoretimescale", true
		));
	}

	private void OnFadeInCompleted(object[] callbacks)
	{
        var callback = (System.Action)callbacks[0];
        var callback2 = (System.Action)callbacks[1];
        // The fade-out starts before the callback runs, so whatever the callback swaps happens
        // while the sprite is still fully black.
        FadeOut(callback2);
        if (callback != null)
        {
            callback();
        }
	}

	void FadeOut(System.Action callback)
	{
		FadeSprite.color = Color.black;
		FadeSprite.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", new Color(0, 0, 0, 1),
			"to", new Color(0, 0, 0, 0),
			"onupdate", "FadeColorUpdate",
			"oncomplete", "OnFadeOutCompleted",
			"oncompleteparams", callback,
            "time", FadeTime / 2,
			"easetype", iTween.EaseType.linear,
			"ignoretimescale", true
		));
	}

	/// <summary>
	/// Fades from black over an explicit time; unlike Fade, it does not set IsFadeing, though its
	/// completion clears it.
	/// </summary>
	public void FadeOut(System.Action callback,float time)
	{
		FadeSprite.color = Color.black;
		FadeSprite.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", new Color(0, 0, 0, 1),
			"to", new Color(0, 0, 0, 0),
			"onupdate", "FadeColorUpdate",
			"oncomplete", "OnFadeOutCompleted",
			"oncompleteparams", callback,
			"time", time,
			"easetype", iTween.EaseType.linear,
			"ignoretimescale", true
		));
	}

	private void OnFadeOutCompleted(System.Action callback)
	{
		IsFadeing = false;
		FadeSprite.gameObject.SetActive(false);

		if (callback != null)
		{
			callback();
		}
	}

	void FadeColorUpdate(Color color)
	{
		FadeSprite.color = color;
	}
}
