/// <summary>
/// String constants naming backend services; for example, Ranking is the Service tag on
/// RankingPostData.
/// </summary>
public class Services
{
    public const string Ranking = "ranking";
    public const string PurchaseHistory = "purchase_history";
    public const string Delivery = "delivery";

    public Services()
    {
    }
}
