/// <summary>
/// Credits coins after a purchase: each listed PurchaseItems case adds its amount (3, 10, 35, 50,
/// 65 or 165), and any other value adds none. A coin sound then plays and PlayerDatas is committed
/// either way. AddCoin does the same for any count, and a completed review grants the coin10
/// amount.
/// </summary>
public class PurchaseManager : Singleton<PurchaseManager>
{
	public int item0;
	
	public void OnPurchaseCompleted(PurchaseItems item)
	{
		switch(item)
		{
		case PurchaseItems.coin3:
			PlayerDatas.Instance.Coin += 3;
			break;
		case PurchaseItems.coin10:
			PlayerDatas.Instance.Coin += 10;
			break;
		case PurchaseItems.coin35:
			PlayerDatas.Instance.Coin += 35;
			break;
		case PurchaseItems.coin50:
			PlayerDatas.Instance.Coin += 50;
			break;
		case PurchaseItems.coin65:
			PlayerDatas.Instance.Coin += 65;
			break;
		case PurchaseItems.coin165:
			PlayerDatas.Instance.Coin += 165;
			break;
		}
		
		GameManager.Sound.PlaySE (Sounds.se_coin);
		
		PlayerDatas.Instance.Save (true);
	}
	
	public void AddCoin(int count)
	{
		PlayerDatas.Instance.Coin += count;
		
		GameManager.Sound.PlaySE (Sounds.se_coin);
		
		PlayerDatas.Instance.Save (true);
	}
	
	public void OnReviewCompleted()
	{
		this.OnPurchaseCompleted(PurchaseItems.coin10);
	}
}
