using UnityEngine;

/// <summary>
/// Help shown on the first game: CardInfo and CreateRole call ShowHelpInfo until the first hero is
/// placed, and the panel's close button hides it again.
/// </summary>
public class FIrstHelp : MonoBehaviour
{
    public static FIrstHelp Instance;

    public GameObject _HelpPanel;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowHelpInfo()
    {
        _HelpPanel.SetActive(true);
    }
}
