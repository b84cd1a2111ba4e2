/*
 * An editor-side panel that repoints the mainTexture of every listed material in one of three
 * ways. It can clear each texture to null, assign the inspector's generatedAtlases by index, or
 * load from Resources a texture named after the material. For the load, the folder is chosen by
 * landscape screen width. Each material change is written to the log with its index.
 */
using UnityEngine;

public class DevToolSwapSpriteAtlasTextures : MonoBehaviour
{
    //THIS SHOULD ONLY EVER BE USED BY DEVELOPERS TO TEST IN THE EDITOR. Don't update it or add any to it
    public Material[] materials;
    /// <summary>
    /// Paired with materials by array index; see SetMaterialTextures.
    /// </summary>
    public Texture[] generatedAtlases;

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height), GUI.skin.window);
        GUILayout.Label("Change Sprite Atlases");

        if (GUILayout.Button("Reference null Atlases (for use in final build)"))
        {
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = null;
                Debug.Log(i + ". Nulling " + materials[i].name);
            }
        }

        if (GUILayout.Button("Reference the Generated Atlases (for use with 'Build Atlases')"))
        {
            SetMaterialTextures(generatedAtlases);
        }

        if (GUILayout.Button("Reference correct textures (for dev testing)"))
        {
            for (int i = 0; i < materials.Length; i++)
            {
                Debug.Log(i + ". Setting " + materials[i].name);

                // Width picks the folder: 512 or less uses 512, 513 to 1024 uses 1024, wider uses
                // 2048; e.g. a width of 800 loads from "Sprite Atlases/1024/".
                if (Constants.GetLandscapeScreenWidth() <= 512)
                {
                    // The as cast yields null when nothing is found or the asset is not a Texture,
                    // leaving the material without a texture.
                    materials[i].mainTexture = Resources.Load("Sprite Atlases/512/" + materials[i].name) as Texture;
                }
                else if (Constants.GetLandscapeScreenWidth() <= 1024)
                {
                    materials[i].mainTexture = Resources.Load("Sprite Atlases/1024/" + materials[i].name) as Texture;
                }
                else
                {
                    materials[i].mainTexture = Resources.Load("Sprite Atlases/2048/" + materials[i].name) as Texture;
                }
            }
        }

        GUILayout.EndArea();
    }

    private void SetMaterialTextures(Texture[] atlasTextures)
    {
        //MAKE SURE atlasTextures and materials ARE LISTED IN THE SAME ORDER IN THE INSPECTOR OTHERWISE THIS WONT WORK
        if (atlasTextures.Length != materials.Length)
        {
            // The length check runs before the loop, so on a mismatch no material is changed.
            Debug.LogError("Length of Material and Texture arrays are different.");
            return;
        }

        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].mainTexture = atlasTextures[i];
            Debug.Log(i + ". Setting " + materials[i].name + " to " + atlasTextures[i].name);
        }
    }
}
