using UnityEngine;

/// <summary>
/// A click sends Method to Target with the parameter.
/// </summary>
public class Button : ButtonBase
{
	public GameObject Target;

	public string Method;

	public string Parameter;

	public GameObject Tag;

	public override void OnPressed()
	{
		SetButtonState(true);
	}

	public override void OnRelease()
	{
		SetButtonState(false);
	}

	void OnMouseUpAsButton()
	{
		OnClick(gameObject);
	}

	public virtual void OnClick(GameObject sender)
	{
		if (Target != null && !string.IsNullOrEmpty(Method))
		{
			Target.SendMessage(Method, GetParameter(Parameter), SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// An empty parameter sends the button itself.
	/// </summary>
	protected virtual object GetParameter(string parameter)
	{
		if (string.IsNullOrEmpty(parameter))
		{
			return this;
		}
		return parameter;
	}
}
