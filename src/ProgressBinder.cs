using UnityEngine;

/// <summary>
/// Progress Binder
/// 
/// Binds a Progress Bar to an int data value
/// </summary>
[RequireComponent(typeof(ProgressBar))]
public class ProgressBinder : DataBinder 
{		
	private ProgressBar progressBar;
	
	private void Awake()
	{
		progressBar = GetComponent<ProgressBar>();		
	}
	
    protected override void OnDataChanged(object sender, PropertyChangedEventArgs e)
    {
        // The unboxing cast needs the new value to be a boxed int exactly; another numeric type
        // throws an InvalidCastException.
        progressBar.Current = e.GetNewValue<int>();
    }
	
}
