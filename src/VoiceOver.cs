/*
 * Keeps a voice-over AudioSource in step with the timeline section reported by GameManager. Update
 * compares that section with the last one seen and calls Sync only when it changes. Sync asks
 * TimelineController for the playing director. It stops the audio when there is no director, when
 * the director's object name starts with "Interactable", when the section maps to no clip, or when
 * the director's time is past the clip length. Otherwise the section's clip plays from the
 * director's current time.
 */
using UnityEngine;
using UnityEngine.Playables;

public class VoiceOver : MonoBehaviour
{
    [SerializeField] AudioSource asource;
    public PlayableDirector director;
    [SerializeField] AudioClip sectionOneTimeline;
    [SerializeField] AudioClip sectionTwoTimeline;
    [SerializeField] AudioClip sectionThreeTimeline;
    [SerializeField] AudioClip sectionFourTimeline;
    [SerializeField] AudioClip sectionFiveTimeline;
    [SerializeField] AudioClip sectionSixTimeline;
    [SerializeField] AudioClip sectionSevenTimeline;
    [SerializeField] AudioClip sectionEightTimeline;
    [SerializeField] AudioClip sectionNineTimeline;
    [SerializeField] AudioClip sectionTenTimeline;
    [SerializeField] AudioClip sectionElevenTimeline;
    [SerializeField] AudioClip sectionTwelveTimeline;
    [SerializeField] AudioClip sectionThirteenTimeline;

    /// <summary>
    /// Because of this starting value, no Sync happens at startup if GameManager also reports
    /// SectionThirteen.
    /// </summary>
    eSection curSection = eSection.SectionThirteen;

    public void PlayNewClip(AudioClip clip) {
        asource.clip = clip;
        asource.Play();
    }

    private void Update() {
         
        if(curSection != GameManager.Instance.CurrentTimelineSection) {
            curSection = GameManager.Instance.CurrentTimelineSection;
            // The audio position is corrected only on section changes or explicit Sync calls, not
            // every frame.
            Sync();
        }
    }

    public void PlayNewClip(AudioClip clip, float time) {
        PlayNewClip(clip);
        // The time is set after Play, so the clip continues from the requested point.
        asource.time = time;
    }    

    public void Sync() {
        director = TimelineController.instance.GetCurrentlyPlayingChild();
        if(director == null) {
            //no valid director
            asource.Stop();
            return;
        }

        if(director.gameObject.name.StartsWith("Interactable")) {
            //no clip to play
            asource.Stop();
            return;
        }

        // A section without a clip leaves the voice-over stopped.
        if (!AssignClip())
        {
            return;
        }

        // Example: with the director at 12.5 s, a 10 s clip stops the audio, while a 20 s clip
        // plays from 12.5 s.
        float dirTime = (float)director.time;
        if(dirTime > asource.clip.length) {
            asource.Stop();
            return;
        }


        // Play is called only on a source that is not playing; the seek below applies in both
        // cases.
        if (!asource.isPlaying) {
            asource.Play();

        }
        asource.time = dirTime;

    }

    bool AssignClip() {
        // Reads the section from GameManager again rather than using curSection, so an external
        // Sync call uses the live section.
        AudioClip newClip = GetClipBySection(GameManager.Instance.CurrentTimelineSection);
        if(newClip == null) {
            asource.Stop();
            return false;
        }
        asource.clip = newClip;
        return true;
    }

    public AudioClip GetClipBySection(eSection section) {
        switch(section) {
            case eSection.SectionOne:
                return sectionOneTimeline;
            case eSection.SectionTwo:
                return sectionTwoTimeline;
            case eSection.SectionThree:
                return sectionThreeTimeline;
            case eSection.SectionFour:
                return sectionFourTimeline;
            case eSection.SectionFive:
                return sectionFiveTimeline;
            case eSection.SectionSix:
                return sectionSixTimeline;
            case eSection.SectionSeven:
                return sectionSevenTimeline;
            case eSection.SectionEight:
                return sectionEightTimeline;
            case eSection.SectionNine:
                return sectionNineTimeline;
            case eSection.SectionTen:
                return sectionTenTimeline;
            case eSection.SectionEleven:
                return sectionElevenTimeline;
            case eSection.SectionTwelve:
                return sectionTwelveTimeline;
            case eSection.SectionThirteen:
                return sectionThirteenTimeline;
            // PlayingCards reuses the section one clip.
            case eSection.PlayingCards:
                return sectionOneTimeline;
            // Any other value returns null, which AssignClip turns into a stopped source and a
            // false result.
            default:
                return null;
        }
    }

    public void Pause() {
        asource.Pause();
    }
}
