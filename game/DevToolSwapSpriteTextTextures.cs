using UnityEngine;

/// <summary>
/// Editor test tool for SpriteText materials, placed 150 pixels down so it sits below the atlas
/// tool.
/// </summary>
public class DevToolSwapSpriteTextTextures : MonoBehaviour
{
    //THIS SHOULD ONLY EVER BE USED BY DEVELOPERS TO TEST IN THE EDITOR. Don't update it or add any to it
    public Material[] materials;
    public Texture[] textures;

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 150, Screen.width, Screen.height), GUI.skin.window);
        GUILayout.Label("Change SpriteText Textures");

        if (GUILayout.Button("Reference null Textures (for use in final build)"))
        {
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = null;
            }
        }
        if (GUILayout.Button("Reference correct Textures (for dev testing)"))
        {
            // Indexes textures by the material index, so textures must be at least as long as
            // materials.
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = textures[i];
            }
        }
        GUILayout.EndArea();
    }
}
