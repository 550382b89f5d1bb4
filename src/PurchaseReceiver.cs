/*
 * Handles completed purchases by turning the item name into a PurchaseItems value and passing it
 * to PurchaseManager. It then sends a purchase record to a server in a coroutine. The record is
 * serialized to JSON, passed through Encrypt and posted as a form field, along with the time and
 * the device's model and manufacturer.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class PurchaseReceiver : Singleton<PurchaseReceiver>
{

    public PurchaseManager purchaseManager;
    void OnPurchaseCompleted(string item)
    {
		// Enum.Parse is case-sensitive and throws ArgumentException if the string names no
		// PurchaseItems member, and then nothing is recorded.
		Purchased ((PurchaseItems)Enum.Parse(typeof(PurchaseItems), item));
    }

	public void Purchased (PurchaseItems item){
		Debug.Log (item);
		purchaseManager.OnPurchaseCompleted(item);
		SendPurchaseHistory(item.ToString());
	}

	public void OnReviewCompleted(){
		purchaseManager.OnReviewCompleted ();
	}

    public void SendPurchaseHistory(string product){
        // Runs the coroutine on GameManager.Service, not on this object.
        GameManager.Service.StartCoroutine(SendPurchaseHistoryCoroutine(product));
    }

    IEnumerator SendPurchaseHistoryCoroutine(string product){
        WWWForm form = new WWWForm();
        PurchaseHistoryPostData data = new PurchaseHistoryPostData ();
        data.Product = product;
        form.AddField("data", JsonMapper.ToJson (data).Encrypt());
        WWW request = new WWW("http://services.example", form);
        // Only waits for the request to finish; the response and any error are not examined.
        yield return request;
    }
}

public class PurchaseHistoryPostData : PostData{
    public string PurchaseDate;
    public string Product;
    public string Model;
    public string Manufacturer;
    public PurchaseHistoryPostData()
    {
        // Local time is used, in a fixed year-first format such as 2000/01/31 13:05:09.
        this.PurchaseDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");        
        this.Model = Native.GetModel();
        this.Manufacturer = Native.GetManufacturer();
        this.Service = Services.PurchaseHistory;
    }
}
