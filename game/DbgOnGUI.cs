/*
 * Draws an on-screen debug menu with Unity's immediate-mode GUI. While collapsed it shows only a
 * toggle button. Once opened it shows the coin count and buttons that take a screenshot, relock
 * every level, add or remove one coin and switch the ad flag. All of these actions act directly on
 * the GameOptions singleton. The screenshot button starts a coroutine that hides this menu and the
 * linked exit button for one second around the capture.
 */
using UnityEngine;

public class DbgOnGUI : MonoBehaviour
{
    private enum SubMenu
    {
        none,
        open
    }

    public ExitButton exitButton;
    /// <summary>
    /// Starts at none, the enum default, so the menu begins collapsed.
    /// </summary>
    private SubMenu showMenu;
    private GUIStyle guiStyle = new GUIStyle();

    void OnGUI()
    {
        guiStyle.fontSize = 20;
        guiStyle.fontStyle = FontStyle.Bold;
        guiStyle.normal.textColor = Color.red;

        int xPos = 0;
        int yPos = 0;
        int wid = 200;

        // Closed, the toggle sits at y=50; open, yPos is raised by 50 before each button, giving
        // y=50, 100, 150 and so on, so the toggle keeps its place and each button stacks 50 pixels
        // below the last.
        if (showMenu == SubMenu.none)
        {
            if (GUI.Button(new Rect(xPos, 50, wid, 50), "menu"))
            {
                showMenu = SubMenu.open;
            }
        }
        else if (showMenu == SubMenu.open)
        {
            // Placed at x=200, just right of the 200-pixel-wide button column.
            GUI.Label(new Rect(200, 0, 50, 50), GameOptions.instance.GetCoins() + " Coins", guiStyle);

            if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "menu"))
            {
                showMenu = SubMenu.none;
            }
            if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Take Screenshot"))
            {
                StartCoroutine(CaptureScreen());
            }
            if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Lock All Levels"))
            {
                int level = 0;
                // Walks level indices from 0 upward until GetLevelTitle returns "?", clearing
                // stars and the unlock flag on each, so the count of levels touched follows the
                // titles Constants supplies.
                while (Constants.GetLevelTitle(level) != "?")
                {
                    GameOptions.instance.SetPuzzleCompletedStars(level, 0);
                    GameOptions.instance.SetPuzzleUnlocked(level, false);
                    level++;
                }
            }
            if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Add 1 VC"))
            {
                GameOptions.instance.AddCoins(1);
            }
            if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Remove 1 VC"))
            {
                GameOptions.instance.SubtractCoins(1);
            }
            // Only one of the two ad buttons is drawn per frame, labelled with the current state,
            // and both use the same slot.
            if (GameOptions.instance.dbgDisableAds)
            {
                if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Enable Ads\n(Ads are Off)"))
                {
                    GameOptions.instance.dbgDisableAds = false;
                }
            }
            else
            {
                if (GUI.Button(new Rect(xPos, yPos += 50, wid, 50), "Disable Ads\n(Ads are On)"))
                {
                    GameOptions.instance.dbgDisableAds = true;
                }
            }
        }
    }

    System.Collections.IEnumerator CaptureScreen()
    {
        if (exitButton)
        {
            exitButton.enabled = false;
        }

        // Disabling this component stops its OnGUI calls, so the debug menu is left out of the
        // capture; the exit button is hidden the same way when one is linked.
        enabled = false;
        Application.CaptureScreenshot("Screenshot.png");
        // WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the menu stays hidden
        // until time resumes.
        yield return new WaitForSeconds(1.0f);

        if (exitButton)
        {
            exitButton.enabled = true;
        }

        enabled = true;
    }
}
