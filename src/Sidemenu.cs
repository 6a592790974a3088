/*
 * Builds and runs the side menu. On Start it spawns one button per video section and per playable
 * tutorial section from the GameManager lists, and a click jumps to that section and toggles the
 * menu. Visibility flips through the animator's Toggle trigger unless locked, and the highlight
 * methods light the buttons of the current section while clearing the other list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class Sidemenu : MonoBehaviour
{
    public GameObject VideoSectionListParent;
    public List<VideoSectionButton> VideoSectionButtons;

    public GameObject PlayableSectionListParent;
    public List<PlayableSectionButton> PlayableSectionButtons;
    
    public Animator MenuAnimator;
    [FormerlySerializedAs("VideoSectionPrefab")]
    public GameObject VideoSectionButtonPrefab;
    public GameObject PlayableSectionButtonPrefab;

    public Sidemenu_Toggle SideMenuToggle;
    
    private bool Visible = false;
    private bool Locked = false;
    private bool WaitToHighlight = false;
    private void Start()
    {
        PopulateSectionList();
    }

    private string HeldVideoSection = "";

    private void PopulateSectionList()
    {
        foreach (VideoSection section in GameManager.Instance.VideoSections)
        {
            // Buttons are appended to the serialized lists, so entries assigned in the Inspector
            // stay ahead of the spawned ones.
            GameObject spawnedSectionButton = Instantiate(VideoSectionButtonPrefab, VideoSectionListParent.transform);
            VideoSectionButton buttonScript = spawnedSectionButton.GetComponent<VideoSectionButton>();
            buttonScript.SetSectionDetails(section.SectionName, this);
            VideoSectionButtons.Add(buttonScript);
        }

        foreach (PlayableTutorialSection section in GameManager.Instance.PlayableTutorialSections)
        {
            GameObject spawnedSectionButton = Instantiate(PlayableSectionButtonPrefab, PlayableSectionListParent.transform);
            PlayableSectionButton buttonScript = spawnedSectionButton.GetComponent<PlayableSectionButton>();
            buttonScript.SetSectionDetails(section.Name, section.Section, this);
            PlayableSectionButtons.Add(buttonScript);
        }
    }

    public void VideoSectionButtonClicked(string _sectionName)
    {
        GameManager.Instance.JumpToSection(_sectionName);
        ToggleMenuVisible();
    }
        
    public void PlayableSectionButtonClicked(eSection _section)
    {
        GameManager.Instance.JumpToSection(_section);
        ToggleMenuVisible();
    }
    
    public void ToggleMenuVisible()
    {
        // While locked, toggling is ignored, including after section clicks; CloseMenu does not
        // check the lock.
        if (Locked)
            return;
        
        Visible = !Visible;

        MenuAnimator.SetTrigger("Toggle");
        
        // Passes the new visibility as the toggle button's lock, so its auto-hide stops while the
        // menu is open and restarts when it closes.
        SideMenuToggle.ToggleLockHideToggle(Visible);
    }

    public void CloseMenu()
    {
        // Fires the trigger only when open, so calling this on a closed menu never opens it.
        if (Visible)
        {
            MenuAnimator.SetTrigger("Toggle");
            Visible = false;
        }
    }

    public void LockMenu()
    {
        Locked = true;
    }

    public void UnlockMenu()
    {
        Locked = false;
    }

    public void ShowSideMenuToggle()
    {
        SideMenuToggle.ShowToggle();
    }

    public void HideSideMenuToggle()
    {
        SideMenuToggle.HideToggle();
    }

    public void UnhighlightEverySideButton()
    {
        foreach (PlayableSectionButton button in PlayableSectionButtons)
        {
            button.UnHighlight();
        }

        foreach (VideoSectionButton button in VideoSectionButtons)
        {
            button.UnHighlight();
        }
    }

    /// <summary>
    /// Highlights playable buttons matching the timeline section, plus the SectionTwo button during
    /// SectionThree, or the last button if none match; all video buttons are cleared.
    /// </summary>
    public void SetTimelineSectionButtonHighlighted(eSection _timelineSection)
    {
        int amountOfPlayableSectionButtonsHighlighted = 0;
        foreach (PlayableSectionButton button in PlayableSectionButtons)
        {
            if (button.section == _timelineSection)
            {
                button.Highlight();
                amountOfPlayableSectionButtonsHighlighted++;
                continue;
            }
            
            // A SectionTwo button also counts as current during SectionThree, so it stays lit
            // alongside any SectionThree button.
            if (button.section == eSection.SectionTwo && _timelineSection == eSection.SectionThree)
            {
                button.Highlight();
                amountOfPlayableSectionButtonsHighlighted++;
                continue;
            }
            
            button.UnHighlight();
        }

        if (amountOfPlayableSectionButtonsHighlighted == 0)
        {
            // With no playable buttons at all, the index is -1 and the list throws
            // ArgumentOutOfRangeException.
            PlayableSectionButtons[PlayableSectionButtons.Count - 1].Highlight();
        }
        
        foreach (VideoSectionButton button in VideoSectionButtons)
        {
            button.UnHighlight();
        }
    }

    /// <summary>
    /// Matches video buttons by exact section name; all playable buttons are cleared.
    /// </summary>
    public void SetVideoSectionButtonHighlighted(string _videoSection)
    {
        foreach (VideoSectionButton button in VideoSectionButtons)
        {
            if (button.section == _videoSection)
            {
                button.Highlight();
                continue;
            }
            
            button.UnHighlight();
        }
        
        foreach (PlayableSectionButton button in PlayableSectionButtons)
        {
            button.UnHighlight();
        }
    }
}
