/*
 * Slides a combo banner out and back through a chain of iTween completion callbacks.
 */
using UnityEngine;

public class UIEffects : MonoBehaviour {
	
	public static UIEffects Instance;
	
	public tk2dTextMesh text_combo;
	
	bool showing_combo;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	
	}
	
	public void ShowCombo(int qty)
	{
		// Ignores new combos until FinishCombo clears the flag at the end of the return slide.
		if(showing_combo == true)
			return;
		
		if(qty < 5)
			return; // no combo
		
		
		showing_combo = true;
		
		text_combo.text = "Combo x" + qty.ToString() + "!!";
		
		iTween.MoveBy(text_combo.gameObject, iTween.Hash("x", 400, "time", 0.7f, "oncomplete", "BackCombo", "oncompletetarget", gameObject));
	}
	
	void BackCombo()
	{
		// Waits one second before sliding the banner back by the same 400 units.
		iTween.MoveBy(text_combo.gameObject, iTween.Hash("x", -400, "time", 0.7f, "oncomplete", "FinishCombo", "oncompletetarget", gameObject, "delay", 1));
	}
	
	void FinishCombo()
	{
		showing_combo = false;
	}
	
}
