// Stand-in for the EZ GUI widget library: sprites, sprite text, buttons with their input delegate,
// panels and panel managers, with the members the game calls. Nothing is drawn; the player lists
// what would show and hands pointer input to the buttons.
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
    public enum INPUT_EVENT { PRESS, TAP, DRAG, RELEASE, RELEASE_OFF }

    public INPUT_EVENT evt;
    public Vector3 devicePos;
    public Vector3 origPos;
    public Vector3 inputDelta;
    public object targetObj;
}

public class SpriteRoot : MonoBehaviour
{
    public Color color = Color.white;
    public float width, height;
    bool hidden;

    public bool IsHidden() { return hidden; }
    public void Hide(bool tf) { hidden = tf; }
    public void SetColor(Color c) { color = c; }

    public void SetSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary>Takes the other sprite's look: its size and colour.</summary>
    public void Copy(SpriteRoot s)
    {
        SetSize(s.width, s.height);
        color = s.color;
    }
}

public class SpriteBase : SpriteRoot { }

public class PackedSprite : SpriteBase { }

public class SimpleSprite : SpriteBase
{
    public void SetPixelDimensions(int w, int h) { SetSize(w, h); }
    public void SetLowerLeftPixel(int x, int y) { }
}

public class UIButton : SpriteBase
{
    EZInputDelegate inputDelegate;

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    /// <summary>Hands the player's pointer event to the button's delegate.</summary>
    public void OnInput(ref POINTER_INFO ptr)
    {
        if (inputDelegate != null)
            inputDelegate(ref ptr);
    }
}

public class SpriteText : MonoBehaviour
{
    public string Text = "";

    public void Start() { }

    public void SetFont(TextAsset font, Material fontMaterial)
    {
        GetComponent<Renderer>().sharedMaterial = fontMaterial;
    }
}

public class UIPanelBase : MonoBehaviour { }

public class UIPanel : UIPanelBase { }

/// <summary>Shows one panel at a time out of the panels placed under it.</summary>
public class UIPanelManager : MonoBehaviour
{
    public UIPanelBase CurrentPanel { get; private set; }

    /// <summary>Panels under the manager start down, all but the one brought in already.</summary>
    void Start()
    {
        foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
            if (panel != CurrentPanel)
                panel.gameObject.SetActive(false);
    }

    public void BringIn(UIPanelBase panel)
    {
        Dismiss();
        panel.transform.localPosition = Vector3.zero;
        panel.gameObject.SetActive(true);
        CurrentPanel = panel;
    }

    public void Dismiss()
    {
        if (CurrentPanel != null)
            CurrentPanel.gameObject.SetActive(false);
        CurrentPanel = null;
    }
}
