/*
 * Fills in missing main textures on renderer materials by loading a texture named after each
 * material, from a Resources folder chosen by screen width. A scene singleton scans every renderer
 * in Awake, and the Transform overloads load or clear textures for one subtree later. Each
 * material it fills is remembered so that destruction clears those textures again.
 */
using UnityEngine;
using System.Collections;

public class UniversalSpriteAtlasLoader : MonoBehaviour
{
    static UniversalSpriteAtlasLoader s_Instance = null;
    protected bool m_awake = false;
    /// <summary>
    /// Materials whose texture this loader set, which OnDestroy clears. These are shared materials,
    /// so clearing one affects every renderer that uses it.
    /// </summary>
    ArrayList modifiedMaterials = new ArrayList();

    /*! Accessor for the global singleton instance that may be used to
        access this object from all scripts... */
    public static UniversalSpriteAtlasLoader instance
    {
        get
        {
            if (s_Instance == null)
            {
                // If no Awake has registered an instance yet, the first loader found is woken here
                // so that it registers itself and runs its scan before being returned.
                UniversalSpriteAtlasLoader tempRef = FindObjectOfType(typeof(UniversalSpriteAtlasLoader)) as UniversalSpriteAtlasLoader;
                if (tempRef)
                    tempRef.Awake();
                s_Instance = tempRef;
                if (s_Instance == null && Application.isEditor)
                    Debug.LogError("Could not locate a UniversalSpriteAtlasLoader object.");
            }
            return s_Instance;
        }
    }

    public static bool Exists()
    {
        if (s_Instance == null)
        {
            UniversalSpriteAtlasLoader tempRef = FindObjectOfType(typeof(UniversalSpriteAtlasLoader)) as UniversalSpriteAtlasLoader;
            if (tempRef)
                tempRef.Awake();
            s_Instance = tempRef;
        }
        return (s_Instance != null);
    }

    /*! \brief Callback method when object is destroyed. Sets global reference to null. */
    public void OnDestroy()
    {
        s_Instance = null;
        UndoModifications();
    }

    /*! Awake() method that controls whether this is the root instance allowed or if this
        should be destroyed. */
    public void Awake()
    {
        if (m_awake == true)
            return;
        else
            m_awake = true;

        // The following code is for a singleton object.
        if (s_Instance != null)
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        else
            s_Instance = this;

        LoadSpriteAtlases();
    }

    public void LoadChildSpriteAtlases(Transform t, string includeTag = "", string excludeTag = "")
    {
        Renderer[] renderers = t.GetComponentsInChildren<Renderer>(true);
        LoadChildSpriteAtlases(renderers, includeTag, excludeTag);
    }

    public void LoadSpriteAtlases()
    {
        // The startup scan skips renderers with this tag; the Transform overload defaults to no
        // exclude tag, so it can fill them later.
        string excludeTag = "JITTexture";
        LoadChildSpriteAtlases(FindObjectsOfType(typeof(Renderer)) as Renderer[], string.Empty, excludeTag); 
    }

    public void LoadChildSpriteAtlases(Renderer[] renderers, string includeTag, string excludeTag)
    {
        if (s_Instance != this)
            return;

        string resourcePath = string.Empty;
        string instanceString = " (Instance)";
        string emptyString = string.Empty;

        foreach (Renderer renderer in renderers)
        {
            if (includeTag != string.Empty && !renderer.gameObject.CompareTag(includeTag))
                continue;

            if (excludeTag != string.Empty && renderer.gameObject.CompareTag(excludeTag))
                continue;
 
            if (renderer.sharedMaterial == null)
                continue;

            // Materials that already have a texture are skipped, so repeated calls load each
            // material at most once until it is unloaded.
            if (renderer.sharedMaterial.mainTexture != null)
                continue;

            resourcePath = emptyString;

            // For example, a landscape width of 960 uses the 1024 folder, and a material named
            // "Board (Instance)" loads "Sprite Atlases/1024/Board". Widths above 1024 use the 2048
            // folder.
            if(Constants.GetLandscapeScreenWidth() <= 512)
                resourcePath = "Sprite Atlases/512/" + renderer.sharedMaterial.name.Replace(instanceString, emptyString);
            else if(Constants.GetLandscapeScreenWidth() <= 1024)
                resourcePath = "Sprite Atlases/1024/" + renderer.sharedMaterial.name.Replace(instanceString, emptyString);
            else
                resourcePath = "Sprite Atlases/2048/" + renderer.sharedMaterial.name.Replace(instanceString, emptyString);

            renderer.sharedMaterial.mainTexture = Resources.Load(resourcePath) as Texture;

            // Only successful loads are recorded. A missing resource leaves the texture null, so
            // that material is tried again on the next call.
            if (renderer.sharedMaterial.mainTexture != null)
				modifiedMaterials.Add(renderer.sharedMaterial);
        }
    }

    public void UnLoadChildSpriteAtlases(Transform t, string includeTag) 
    {
        Renderer[] renderers = t.GetComponentsInChildren<Renderer>(true);
        UnLoadChildSpriteAtlases(renderers, includeTag);
    }

    /// <summary>
    /// There is no exclude tag here. Each matching material's current main texture is unloaded,
    /// whether or not this loader set it.
    /// </summary>
    public void UnLoadChildSpriteAtlases(Renderer[] renderers, string includeTag)
    {
        foreach (Renderer renderer in renderers)
        {
            if ((includeTag == string.Empty || renderer.gameObject.CompareTag(includeTag)) && renderer.sharedMaterial != null)
            {
                // Renderers with no material are skipped, as in the loader; nothing is removed
                // from modifiedMaterials.
                Resources.UnloadAsset(renderer.sharedMaterial.mainTexture);
                renderer.sharedMaterial.mainTexture = null;
            }
        }
    }

	void UndoModifications()
	{
		foreach(Material m in modifiedMaterials)
		{
			m.mainTexture = null;
		}
	}
}
