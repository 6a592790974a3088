/*
 * Side menu button for a video section: it shows the section name, keeps it in section for
 * highlight matching, and reports a click to the owning Sidemenu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VideoSectionButton : MonoBehaviour
{
    public TMP_Text sectionText;
    public Button button;
    private Sidemenu owner;

    public string section;

    [SerializeField]
    private GameObject highlight;
    
    public void SetSectionDetails(string _sectionName, Sidemenu _owner)
    {
        sectionText.text = _sectionName;
        section = _sectionName;
        owner = _owner;
        button.onClick.AddListener(ButtonClicked);
    }

    private void ButtonClicked()
    {
        // Sends the label text, which SetSectionDetails set to the same name as section.
        owner.VideoSectionButtonClicked(sectionText.text);
    }
    
    public void Highlight()
    {
        highlight.SetActive(true);
    }

    public void UnHighlight()
    {
        highlight.SetActive(false);
    }
}
