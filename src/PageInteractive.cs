/*
 * A page item that the reader touches. Start registers it in main's asset index, so each item
 * earns its star once. Until it is first touched, a particle hint plays every 3 to 9 seconds.
 * A touch earns the star the first time (star FX, score and counter, the counter's animation) and
 * plays the touch FX later on; then the item's "Pressed" animation, own FX and sound play.
 */
using UnityEngine;

public class PageInteractive : PageAsset
{
	public GameObject FX_Sign;
	public GameObject Fx_Star;
	public GameObject Fx_Interactive;
	public GameObject FX_Own;
	
	public float FxSignTime = 0f;
	public float TimetoSign = 3f;
	public bool bTouched = false;
	public int PageAssetID;
	
	private main _main;
	
	public new virtual void Awake()
	{
	}
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		
		GameObject m = GameObject.Find("start_point");
		_main = (main) m.GetComponent("main");
		
		PageAssetID = _main.registerPageAsset(this.gameObject);
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if(activated == false)
			return;
		
		base.Update();
		
		FxSignTime += Time.deltaTime;
		if(FX_Sign && FxSignTime > TimetoSign)
		{
			if(bTouched == false)
				FX_Sign.particleSystem.Play();
			FxSignTime = 0;
			TimetoSign = Random.Range(3f, 9f);
		}
	}
	
	public virtual void OnMouseUp()
	{
		bTouched = true;
		
		if(_main.GetPageAssetStarEarned(PageAssetID) == false)
		{
			if(Fx_Star)
				Fx_Star.particleSystem.Play();
			
			GetPage()._main.Score ++ ;
			GameObject _starCounter = GameObject.Find("Stars_Counter");
			_starCounter.guiText.text = GetPage()._main.Score.ToString();
			GameObject _star = GameObject.Find("StarGuiTexture");
			_star.GetComponent<Animator>().Play("StarCounter");
			_main.SetPageAssetStarEarned(PageAssetID);
		}
		else
		{
			if(Fx_Interactive)
				Fx_Interactive.particleSystem.Play();
		}
		
		if(animator)
			animator.Play("Pressed");
		
		if(FX_Own != null)
			FX_Own.particleSystem.Play();
		
		if(audio != null)
			audio.Play();
	}
}
