/*
 * Drives one digit cell: it shows the digit sprite and wraps values within 0–9. When a change
 * finishes, it asks the stage elevator's controller to check the password. Hint mode hides the up
 * and down arrows, swaps in hint sprites and enables the digit's collider. Once IsHinted is set,
 * the hint visuals can no longer be switched.
 */
using System;
using UnityEngine;

public class Number : MonoBehaviour {
	public int number;
	public bool changing;
	public tk2dSprite NumberSprite;
	public tk2dSprite UpSprite;
	public tk2dSprite DownSprite;
	
	public int Index;
	public bool IsHint;
	public bool IsHinted;
	public GameObject Hint;
	
	void Start()
	{
		this.EndHint();
		// The index comes from the object name, so "Number3" gives 3. Any name that leaves
		// non-digits makes Convert.ToInt32 throw.
		this.Index = Convert.ToInt32(this.gameObject.name.Replace("Number", string.Empty));
	}
	
	public void Reset()
	{
		// IsHinted is cleared first so that EndHint restores the normal visuals.
		this.IsHinted = false;
		this.SetNumber(0);
		this.EndHint();
	}

	public void SetNumber(int number)
	{
		// Wraps by a single rule each way, so 10 or 12 becomes 0 and -1 or -5 becomes 9.
		if(number > 9) number = 0;
		if(number < 0) number = 9;
		this.number = number;
		this.NumberSprite.SetSprite("number_" + number);
	}
	
	public void OnChangeComplete()
	{
		this.changing = false;
		GameController.Instance.Stage.Elevator.Controller.CheckPassword();
	}

	public int GetNumber()
	{
		if(this.number == 10)
		{
			return 0;
		}
		return this.number;
	}
	
	public void HideButton()
	{
	}

	public void StartHint()
	{
		if(!this.IsHinted)
		{
			this.UpSprite.gameObject.SetActive(false);
			this.DownSprite.gameObject.SetActive(false);
			this.NumberSprite.gameObject.collider.enabled = true;
		
			this.GetComponent<tk2dBaseSprite>().SetSprite("ui_frame_hint");
			this.NumberSprite.SetSprite("number_hint");

			this.Hint.gameObject.SetActive(true);
		
			this.IsHint = true;
		}
	}
	
	public void EndHint()
	{
		if(!this.IsHinted)
		{
			this.UpSprite.gameObject.SetActive(true);
			this.DownSprite.gameObject.SetActive(true);

			this.GetComponent<tk2dBaseSprite>().SetSprite("ui_frame");
			this.NumberSprite.SetSprite("number_" + number);
			
			this.Hint.gameObject.SetActive(false);
			
			this.IsHint = false;
		}
		// These two steps run whatever IsHinted is, so the collider and the hint object always end
		// up off.
		this.NumberSprite.gameObject.collider.enabled = false;
		this.Hint.gameObject.SetActive(false);
	}
}
