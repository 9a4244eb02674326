using UnityEngine;

/// <summary>
/// Pause control.
/// The purpose of this class is to apply pause and continue options. 
/// </summary>
public class PauseMenu : MonoBehaviour {

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	public virtual void DisplayMenu()
	{
	
	}
}
