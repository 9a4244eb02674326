/*
 * Shows the picture for the current PageText.language on this item's material. The picture is
 * chosen once at start and again each time the page activates the item, so a language picked
 * elsewhere appears on the next visit. A language with no case leaves the texture as it was.
 */
using UnityEngine;

public class LocalizedTexture : PageAsset {
	
	public Texture EnglishText;
	public Texture SpanishText;
	public Texture CatalanText;
	public Texture ItalianText;
	public Texture FrenchText;
	public Texture GermanText;


	// Use this for initialization
	void Start () {
		base.Start();

		switch (PageText.language) {
		case PageText.Language.English:
			renderer.material.mainTexture = EnglishText;
			break;
		case PageText.Language.Spanish:
			renderer.material.mainTexture = SpanishText;
			break;
		case PageText.Language.Catalan:
			renderer.material.mainTexture = CatalanText;
			break;
		case PageText.Language.French:
			renderer.material.mainTexture = FrenchText;
			break;
		case PageText.Language.Italian:
			renderer.material.mainTexture = ItalianText;
			break;
		case PageText.Language.German:
			renderer.material.mainTexture = GermanText;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
	}

	/// <summary>
	/// The Activate(false) from base.Start also reaches this override, but only an activating call
	/// swaps the texture, so deactivation leaves the last picture in place.
	/// </summary>
	public override void Activate(bool _activate){
		base.Activate(_activate);
		
		if(_activate){

			switch (PageText.language) {
			case PageText.Language.English:
				renderer.material.mainTexture = EnglishText;
				break;
			case PageText.Language.Spanish:
				renderer.material.mainTexture = SpanishText;
				break;
			case PageText.Language.Catalan:
				renderer.material.mainTexture = CatalanText;
				break;
			case PageText.Language.French:
				renderer.material.mainTexture = FrenchText;
				break;
			case PageText.Language.Italian:
				renderer.material.mainTexture = ItalianText;
				break;
			case PageText.Language.German:
				renderer.material.mainTexture = GermanText;
				break;
			}
		}
	}



}
