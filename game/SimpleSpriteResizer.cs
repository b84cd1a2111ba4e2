using UnityEngine;

/*! Script that sizes a simple sprite to the full dimensions of its renderer
    material's main texture, shortly after start. */

public class SimpleSpriteResizer : MonoBehaviour
{
	void Start()
    {
		// Delayed by 0.1 s so the material's main texture has time to be set, for example by the
		// atlas loader, before it is measured.
		Invoke("LoadSimpleSpriteTexture", 0.1f);
	}
	
	void LoadSimpleSpriteTexture()
	{
		Texture t = GetComponent<Renderer>().sharedMaterial.mainTexture;
		
		if(t != null)
		{
			SimpleSprite ss = GetComponent<SimpleSprite>();
			if(ss)
			{
				ss.SetPixelDimensions(t.width, t.height);
				// Lower-left pixel is given with y counted from the top, so height - 1 is the
				// bottom row, e.g. 255 for a 256 px texture.
				ss.SetLowerLeftPixel(0, t.height - 1);
			}
		}
	}
}
