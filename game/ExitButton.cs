/*
 * Handles a quit confirmation. Escape brings in the exit panel and pauses; Escape again or the
 * resume button dismisses it, and the exit button quits. Pausing is done through Time.timeScale.
 * isAlreadyPaused records whether time was already stopped, so resuming does not restart a game
 * paused by other code.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
    public SFX soundFXManager;
    public UIPanelManager panelManager;
    public UIPanel exitPanel;
    public UIButton exitButton;
    public UIButton resumeButton;

    /// <summary>
    /// True while the exit panel is shown; decides whether Escape opens or closes it.
    /// </summary>
    private bool isAsking;
    private bool isAlreadyPaused;

    private System.Collections.IEnumerator Start()
    {
        yield return null;
        yield return null;
        yield return null;

        exitButton.SetInputDelegate(ExitButtonDelegate);
        resumeButton.SetInputDelegate(ResumeButtonDelegate);
    }
    
    private void ExitButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            soundFXManager.PlayButtonPress();
            SetPaused(false);
            Application.Quit();
        }
    }

    private void ResumeButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            Resume();
        }
    }

    private void Resume()
    {
        soundFXManager.PlayButtonPress();
        isAsking = false;
        if (!isAlreadyPaused)
        {
            SetPaused(false);
        }
        panelManager.Dismiss();
    }

    private void AskToQuit()
    {
        soundFXManager.PlayButtonPress();
        Advertise.HideTopOfScreenBanner();
        isAsking = true;
        GameOptions.instance.Flush();
        // Only a timeScale of exactly 0 counts as already paused; any other value is treated as
        // running, set to 0 here and set back to 1 on resume.
        isAlreadyPaused = Time.timeScale == 0;
        if (!isAlreadyPaused)
        {
            SetPaused(true);
        }
        panelManager.BringIn(exitPanel);
    }
    
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape)) // unsupported on iPad, but necessary for PC version
        {
            if (isAsking)
            {
                Resume();
            }
            else
            {
                AskToQuit();
            }
        }
    }

    public void SetPaused(bool status)
    {
        if (status)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
