using UnityEngine;

/// <summary>
/// Pressed and released by the mouse; the state is shown on the object's tk2dBaseSprite.
/// </summary>
public abstract class ButtonBase : MonoBehaviour
{
	public string NormalSprite;

	public string PressedSprite;

	public abstract void OnPressed();

	public abstract void OnRelease();

	void OnMouseDown()
	{
		OnPressed();
	}

	void OnMouseUp()
	{
		OnRelease();
	}

	protected void SetButtonState(bool on)
	{
		var sprite = GetComponent<tk2dBaseSprite>();
		var spriteName = on ? PressedSprite : NormalSprite;
		if (sprite != null && !string.IsNullOrEmpty(spriteName))
		{
			sprite.SetSprite(spriteName);
		}
	}
}
