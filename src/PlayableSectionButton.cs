/*
 * Side menu button for a playable section: SetSectionDetails sets its label, section and owning
 * Sidemenu, and a click reports the section back to that owner. Highlight and UnHighlight switch
 * its highlight object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayableSectionButton : MonoBehaviour
{
    public TMP_Text sectionText;
    public eSection section;
    public Button button;
    private Sidemenu owner;

    [SerializeField]
    private GameObject highlight;
    
    public void SetSectionDetails(string _sectionName, eSection _section, Sidemenu _owner)
    {
        sectionText.text = _sectionName;
        owner = _owner;
        section = _section;
        // Sidemenu calls this once per spawned button.
        button.onClick.AddListener(ButtonClicked);
    }

    private void ButtonClicked()
    {
        owner.PlayableSectionButtonClicked(section);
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
