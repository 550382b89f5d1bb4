/// <summary>
/// Delegate for handlers taking a sender object and PropertyChangedEventArgs.
/// </summary>
public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
