using UnityEngine;
using System.Collections;

public class UniversalSpriteTextSizer: MonoBehaviour {

	static UniversalSpriteTextSizer	s_Instance = null;
	protected bool m_awake;
	
	ArrayList	modifiedMaterials = new ArrayList();
	
	public UniversalSpriteTextSizer() {
	}
	
	public static UniversalSpriteTextSizer instance { 
		get { 
			// Lazy lookup: a scene object found here is awakened at once so it registers itself
			// and sizes texts before being returned.
			if (s_Instance==null) {
				UniversalSpriteTextSizer o = FindObjectOfType(typeof(UniversalSpriteTextSizer)) as UniversalSpriteTextSizer;
				if (o!=null) o.Awake();
				s_Instance = o;
				if ( ( null==s_Instance ) && ( Application.isEditor ) ) {
					Debug.LogError("Could not locate a UniversalSpriteTextSizer object.");	// this could be a bazillion Singletons if you would have UniversalSpriteTextSizer instance scripts on more objects. instead of a pure singleton
				}
			}
			return s_Instance;
		} 
	}
	
	public static bool Exists() {
		if (s_Instance==null) {
			UniversalSpriteTextSizer o = FindObjectOfType(typeof(UniversalSpriteTextSizer)) as UniversalSpriteTextSizer;
			if (o!=null) o.Awake();
			s_Instance = o;
		}
		return ( null!=s_Instance );
	}	
	
	/// <summary>
	/// Clearing the static lets a later scene locate its own sizer instead of holding a destroyed
	/// one.
	/// </summary>
	public void OnDestroy() {
		s_Instance = null;
		UndoModifications();
	}
	
	public void Awake() {
		// Guards against both the lazy lookup and Unity calling Awake, which would otherwise size
		// every text twice.
		if (m_awake) return;		// to prevent Awake's getting called twice!  Happens in the Editor all the time.
		m_awake = true;
		
		// A second sizer keeps the first as the instance; its own sizing is then skipped by the
		// instance check.
		if (s_Instance!=null) {
			Debug.LogError("You can only have one instance of this singleton object in existence.");
		} else {
			s_Instance = this;
		}
		
		SizeSpriteTexts();
	}
	
	public void LoadChildSpriteAtlases(Transform t) {
		SpriteText[] st = t.GetComponentsInChildren<SpriteText>(true);	// true was required.  See http://www.unifycommunity.com/wiki/index.php?title=GameObject.GetComponentsInChildren
		SizeSpriteTexts( st );
	}
	
	public void SizeSpriteTexts() {											// force a refresh i.e. clicking the inspector refresh button!	
		SizeSpriteTexts( FindObjectsOfType(typeof(SpriteText)) as SpriteText[] );
	}
	
	void SizeSpriteTexts( SpriteText[] spriteTexts ) {
	
		// Only the registered instance sizes texts, so duplicates never load textures.
		if (s_Instance!=this) return;
		
		string path = string.Empty;
		
		Debug.Log("GetLandscapeScreenWidth()="+Constants.GetLandscapeScreenWidth() +" GetLandscapeScreenHeight()="+Constants.GetLandscapeScreenHeight());
	
		foreach (SpriteText t in spriteTexts) {
		
			// Started first so the text component is initialised before its font is replaced.
			t.Start();
			
			path = string.Empty;
			
			// Texture tier follows landscape width: 480 uses 512, 800 uses 1024, 1280 uses 2048.
			if (Constants.GetLandscapeScreenWidth() <= 512) path = "Fonts/512/" + t.GetComponent<Renderer>().sharedMaterial.name;
			else
			if (Constants.GetLandscapeScreenWidth() <= 1024) path = "Fonts/1024/" + t.GetComponent<Renderer>().sharedMaterial.name;
			else path = "Fonts/2048/" + t.GetComponent<Renderer>().sharedMaterial.name;
		
			// must not try to load it locally if it is already in the Atlas collection		
			if (t.GetComponent<Renderer>().sharedMaterial.mainTexture == null) {
	
				Debug.Log("Loading " + path);
				// Materials are shared, so one load serves every text using the same material.
				t.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load(path + "_png") as Texture;

				// Only materials given a texture here are recorded, so cleanup never clears
				// textures that came from an atlas.
				if (t.GetComponent<Renderer>().sharedMaterial.mainTexture != null) {		// only doing this so that I can destroy it in OnDestroy().  Not sure how that is possible now
					modifiedMaterials.Add( t.GetComponent<Renderer>().sharedMaterial );
				}
			}
			
			// The font metrics file comes from the same tier as the texture, so glyph layout
			// matches the loaded size.
			t.SetFont(Resources.Load(path + "_txt") as TextAsset, t.GetComponent<Renderer>().sharedMaterial);
   	
		}

	}
	
	/// <summary>
	/// Undoes the texture assignments on shared materials so later users of those materials reload
	/// to fit their screen.
	/// </summary>
	void UndoModifications() {
		foreach (Material m in modifiedMaterials) {
			m.mainTexture = null;
		}
	}
	
}
