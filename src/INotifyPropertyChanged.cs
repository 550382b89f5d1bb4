/// <summary>
/// Exposes one PropertyChanged event of type PropertyChangedEventHandler.
/// </summary>
public interface INotifyPropertyChanged
{
	event PropertyChangedEventHandler PropertyChanged;
}
