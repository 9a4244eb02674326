using UnityEngine;

public class LanberelLogoNext : PageAsset	
{
	public float timeToGo = 3.0f;
	private bool Done;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(activated == false)
			return;
		
		if(time > timeToGo && Done == false)
		{
		Done = true;
		
		if(GetPage().nextPage == null)
			return;
		
		
		
		GetPage().TargetPage = GetPage().nextPage;
		GetPage().state = PageState.FadeOut;
		GetPage().time = 0;

		}

	}
}
