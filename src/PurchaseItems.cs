/// <summary>
/// An enumeration of six purchase items, named coin and a number.
/// </summary>
public enum PurchaseItems
{
    coin3,
    coin10,
    coin35,
    coin50,
    coin65,
    coin165
}
