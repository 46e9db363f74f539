/*
 * Debug GUI with three buttons that queue shirt, shoes and number bakes on the SoccerBaker
 * instance, using colours, mask indices and text set in the inspector. Each finished texture is
 * then handed, with the matching normal and lookup textures, to the player configuration.
 */
using UnityEngine;

public class baketest : MonoBehaviour 
{
	
	[SerializeField]
	private PlayerConfiguration playerConf;
	
	[SerializeField]
	private Color shirtColor1;
	[SerializeField]
	private Color shirtColor2;
	[SerializeField]
	private Color shirtColor3;
	[SerializeField]
	private int shirtMaskIndex;

	[SerializeField]
	private Color shoesColor1;
	[SerializeField]
	private Color shoesColor2;
	[SerializeField]
	private Color shoesColor3;
	[SerializeField]
	private int shoesMaskIndex;
	
	[SerializeField]
	private string shirtName;
	[SerializeField]
	private string shirtNumber;

	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
		if ( GUI.Button(new Rect(0, 0, 100, 100), "SHIRT") ) 
		{
			// The string must match a BakingSetting id, and it also selects the handler registered
			// for that id.
			ShirtBakeParams bakeParam = new ShirtBakeParams("teammates_shirt" );
			
			bakeParam.mask = SoccerBaker.Instance.GetMaskTexture(shirtMaskIndex);
			bakeParam.color0 = shirtColor1;
			bakeParam.color1 = shirtColor2;
			bakeParam.color2 = shirtColor3;
			
			SoccerBaker.Instance.Bake(bakeParam, OnShirtBakeComplete);
		}

		if ( GUI.Button(new Rect(100, 0, 100, 100), "SHOES") ) 
		{
			ShirtBakeParams bakeParam = new ShirtBakeParams("player_shoes");
			
			bakeParam.mask = SoccerBaker.Instance.GetMaskTexture(shoesMaskIndex);
			bakeParam.color0 = shoesColor1;
			bakeParam.color1 = shoesColor2;
			bakeParam.color2 = shoesColor3;
			
			SoccerBaker.Instance.Bake(bakeParam, OnShoesBakeComplete);
		}

		if ( GUI.Button(new Rect(200, 0, 100, 100), "NUMBER") ) 
		{
			NameBakeParams bakeParam = new NameBakeParams("shirt_number");
			bakeParam.name = shirtName.ToUpper();
			// This keeps at most the first two characters before upper-casing, so "123" becomes
			// "12".
			bakeParam.number = (shirtNumber.Length > 2 ? shirtNumber.Substring(0,2) : shirtNumber).ToUpper();

			SoccerBaker.Instance.Bake(bakeParam, OnNumberBakeComplete);
		}

	}

    void OnShoesBakeComplete(BakeParams bakeParams, Texture2D texture)
    {
        Texture2D normalObjectSpace = SoccerBaker.Instance.GetShoesObjectSpaceNormal();
        // The normal map is taken at the same index as the mask chosen for the bake.
        Texture2D normalMaps = SoccerBaker.Instance.GetNormalTexture(shoesMaskIndex);
        Texture2D lookupTexture = SoccerBaker.Instance.GetLookupTexture();

        playerConf.SetShoes_DEPRECATED(texture, normalObjectSpace, normalMaps, lookupTexture);
    }

    void OnShirtBakeComplete(BakeParams bakeParams, Texture2D texture)
    {
        Texture2D normalObjectSpace = SoccerBaker.Instance.GetShirtObjectSpaceNormal();
        Texture2D normalMaps = SoccerBaker.Instance.GetNormalTexture(shirtMaskIndex);
        Texture2D lookupTexture = SoccerBaker.Instance.GetLookupTexture();

        playerConf.SetShirt_DEPRECATED(texture, normalObjectSpace, normalMaps, lookupTexture);
    }

    void OnNumberBakeComplete(BakeParams bakeParams, Texture2D texture)
    {
        playerConf.SetNumber(texture);
    }
}
