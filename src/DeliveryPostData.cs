/// <summary>
/// Post data whose constructor sets Service to Services.Delivery.
/// </summary>
public class DeliveryPostData : PostData
{
    public DeliveryPostData()
    {
        this.Service = Services.Delivery;
    }
}
