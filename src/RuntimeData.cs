using UnityEngine;

/// <summary>
/// Base for observable game data; binders subscribe to PropertyChanged and receive a
/// PropertyChangedEventArgs per change.
/// </summary>
public abstract class RuntimeData : SaveLoadMonoBehaviour, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Call this function whenever runtime property value changed
    /// </summary>
    /// <param name='propertyName'>
    /// Property name.
    /// </param>
    /// <param name='newValue'>
    /// Runtime Data's property's new value.
    /// </param>
    protected void OnPropertyChanged(string propertyName, object newValue)
    {
        // Nothing is raised when there are no subscribers.
        if (PropertyChanged != null)
        {
            // No old value is known here, so the new value fills both slots and OldValue equals
            // NewValue.
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName, newValue, newValue));
        }
    }

    /// <summary>
    /// Call this function whenever runtime property value changed
    /// </summary>
    /// <param name='propertyName'>
    /// Property name.
    /// </param>
    /// <param name='oldValue'>
    /// Runtime Data's property's old value.
    /// </param>
    /// <param name='newValue'>
    /// Runtime Data's property's new value.
    /// </param>
    protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName, oldValue, newValue));
        }
    }

}
