/*
 * Pressing this item sends its enclosing page back to the previous page.
 */
using UnityEngine;

public class PageBackButton : PageAsset {
	
	public virtual void OnMouseDown(){
		GetPage().GoToPreviousPage();
	}
}
