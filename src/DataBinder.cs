using UnityEngine;

/// <summary>
/// Follows Source's property named Property (every property when empty) while enabled.
/// </summary>
public abstract class DataBinder : MonoBehaviour
{
	public RuntimeData Source;

	public string Property;

	void OnEnable()
	{
		if (Source != null) Source.PropertyChanged += OnSourceChanged;
	}

	void OnDisable()
	{
		if (Source != null) Source.PropertyChanged -= OnSourceChanged;
	}

	private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
	{
		if (string.IsNullOrEmpty(Property) || Property == e.PropertyName)
		{
			OnDataChanged(sender, e);
		}
	}

	protected abstract void OnDataChanged(object sender, PropertyChangedEventArgs e);
}
