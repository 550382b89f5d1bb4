public class PropertyChangedEventArgs
{	
	string _propertyName;
	object _oldValue;
	object _newValue;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyChangedEventArgs"/> class.
	/// </summary>
	/// <param name='propertyName'>
	/// Property name.
	/// </param>
	public PropertyChangedEventArgs(string propertyName)
	{
		this._propertyName = propertyName;
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PropertyChangedEventArgs"/> class.
	/// </summary>
	/// <param name='propertyName'>
	/// Property name.
	/// </param>
	/// <param name='oldValue'>
	/// Old value.
	/// </param>
	/// <param name='newValue'>
	/// New value.
	/// </param>
	public PropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
	{
		this._propertyName = propertyName;
		this._oldValue = oldValue;
		this._newValue = newValue;
	}
	
	/// <summary>
	/// Gets the name of the property.
	/// </summary>
	/// <value>
	/// The name of the property.
	/// </value>
	public string PropertyName
	{		
		get{ return _propertyName; }
	}
	/// <summary>
	/// The cast unboxes, so T must match the stored value's exact type; a null new value throws.
	/// </summary>
	public T GetNewValue<T>() where T: struct
	{
	  return (T)_newValue;	
	}
	
	/// <summary>
	/// Gets the old value of the changed property.
	/// </summary>
	/// <value>
	/// The old value.
	/// </value>
	public object OldValue
	{		
		get{ return _oldValue; }
	}
	
	/// <summary>
	/// Gets the new value of the changed property.
	/// </summary>
	/// <value>
	/// The new value.
	/// </value>
	public object NewValue
	{
		get{ return _newValue; }
	}
}
