/*
 * Shows a bound data value as text on the tk2dTextMesh on the same object. When no Source is
 * assigned, Awake looks one up by tag. OnDataChanged then writes each new value into the label,
 * optionally through a format string.
 */
using UnityEngine;

/// <summary>
/// Label Binder
/// 
/// Binds a label to a data property
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class LabelBinder : DataBinder
{		
	private tk2dTextMesh label;
	public string Format = null;
    public string SourceTag = null;
	
	private void Awake()
	{
		label = GetComponent<tk2dTextMesh>();
        // If Source is unset, SourceTag must name a tag on an object with a RuntimeData component,
        // or this lookup fails.
        if (Source == null)
        {
            Source = GameObject.FindGameObjectWithTag(SourceTag).GetComponent<RuntimeData>();
        }
	}

    protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
    {
        if (string.IsNullOrEmpty(Format))
        {
            label.text = System.Convert.ToString(e.NewValue);
        }
        else
        {
            // Format gets the value already converted to a string; for example, "Gold: {0}" with a
            // new value of 5 gives "Gold: 5".
            label.text = string.Format(Format, System.Convert.ToString(e.NewValue));
        }
    }
}
