/// <summary>
/// Holds one real-time message, its sender and text, read from JSON by GooglePlusReceiver.
/// </summary>
public class RealTimeMessage
{
    public string Sender;
    public string Message;

    public RealTimeMessage()
    {
    }
}
