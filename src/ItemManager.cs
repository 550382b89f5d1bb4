/*
 * Tracks how many of each item the player owns and plays a short effect when an item is used.
 * Counts live in the Items array set up in the inspector. Every name lookup scans that array, so
 * an unknown name changes nothing, and a duplicated name updates every match. The credit methods
 * move a per-item credit into Count, or clear or restore it, through each ItemInfo's credit and
 * stage-credit values. Save stages the array under the key "Items" and writes it to storage only
 * when commit is true.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Serializable so ShopItem entries can be edited as part of this component's serialized data.
/// </summary>
[Serializable]
public class ShopItemInfo
{
	public string Name;
	public tk2dSpriteAnimationClip Image;
	public int[] Count;
}

public class ItemManager : RuntimeData
{
	public GameObject ItemPrefab;
	public tk2dSpriteAnimationClip ItemIcons;

	public bool	RemoveAds;
	
	public ItemInfo[] Items;
	public ShopItemInfo[] ShopItem;
	
	public override void Save(bool commit)
	{
		this.SetData("Items", this.Items);
		
		if(commit) SaveData();
	}
	
	public override void Load()
	{
		// Saved entries are merged into the configured Items by name, and only Count is copied.
		// Saved names that are not configured are ignored, and configured items missing from the
		// save keep their inspector counts.
		ItemInfo[] items = this.GetData<ItemInfo[]>("Items");
		if(items != null)
		{
			for(int i = 0; i < items.Length; ++i)
			{
				for(int ii = 0; ii < this.Items.Length; ++ii)
				{
					if(this.Items[ii].Name == items[i].Name)
					{
						this.Items[ii].Count = items[i].Count;
					}
				}
			}
		}
	}
	 
	public void AddItemCount(string name, int count)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			if(this.Items[i].Name == name)
			{
				this.Items[i].Count += count;
			}
		}
	}
	
	public void SetItemCount(string name, int count)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			if(this.Items[i].Name == name)
			{
				this.Items[i].Count = count;
			}
		}
	}
	
	public void SetItemCount(int count)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			this.Items[i].Count = count;
		}
	}
	
	/// <summary>
	/// Returns the first match's count, or 0 when no item has this name.
	/// </summary>
	public int GetItemCount(string name)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			if(this.Items[i].Name == name)
			{
				return this.Items[i].Count;
			}
		}
		
		return 0;
	}

	public ItemInfo GetItemInfo(string name)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			if(this.Items[i].Name == name)
			{
				return this.Items[i];
			}
		}
		
		// Logs the missing name and returns null, so callers must check the result.
		Debug.LogError("Not find item name of [" + name + "]");
		
		return null;
	}
	
	public void RemoveItem(string name, bool isCredit)
	{
		for(int i = 0; i < this.Items.Length; ++i)
		{
			if(this.Items[i].Name == name)
			{
				if(isCredit)
				{
					this.Items[i].RemoveCredit(1);
				}
				else
				{
					this.Items[i].Count--;
				}
			}
		}
	}
	
	public void UseItemPerform(Transform item)
	{
		// The clone takes the original's parent only to set its local position, 10 units along
		// local -z. Once it is detached, it keeps that world position while it animates.
		GameObject copy = (GameObject)GameManager.Instantiate(item.gameObject);
		if(copy.collider != null)copy.collider.enabled = false;
		copy.transform.parent = item.transform.parent;
		copy.transform.localPosition = Vector3.back * 10;
		copy.transform.parent = null;
		// The clone grows to 1.5 times its size over 0.8 s. Each update fades its alpha by 1.2 per
		// second, about 0.96 in total, and the clone is destroyed on completion.
		iTween.ScaleTo(copy, iTween.Hash("scale", Vector3.one * 1.5f, "time", 0.8f, "onupdatetarget", this.gameObject, "onupdateparams", copy.GetComponent<tk2dSprite>(), "onupdate", "OnCopyItemUpdate", "oncompletetarget", this.gameObject, "oncompleteparams", copy, "oncomplete", "OnCopyItemComplete")); 
	}
	
	public void ActuarialCredit()
	{
		for(int i = 0;i < this.Items.Length;++i)
		{
			// Credit is folded into Count and stage credit is zeroed, but the credit value itself
			// is left untouched here.
			this.Items[i].Count += this.Items[i].GetCredit();
			this.Items[i].SetStageCredit(0);
		}
	}
	
	public void CancelCredit()
	{
		for(int i = 0;i < this.Items.Length;++i)
		{
			this.Items[i].SetCredit(0);
			this.Items[i].SetStageCredit(0);
		}
	}
	
	public void ResumeCredit()
	{
		for(int i = 0;i < this.Items.Length;++i)
		{
			// Restores each credit from the stage credit, which is the reverse of CancelCredit
			// zeroing both.
			this.Items[i].SetCredit(this.Items[i].GetStageCredit());
		}
	}

	public void OnCopyItemComplete(GameObject obj)
	{
		Destroy(obj);
	}
	
	public void OnCopyItemUpdate(tk2dSprite sprite)
	{
		sprite.color = new Color(1, 1, 1, sprite.color.a - Time.deltaTime * 1.2f);
	}
	
	public void ClearData()
	{
		// Only these two named items are reset, and the change is committed to storage right away.
		SetItemCount("Bomb", 0);
		SetItemCount("Magnifier", 0);
		Save(true);
	}
}
