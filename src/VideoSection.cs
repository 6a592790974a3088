using System;

/// <summary>
/// If this is changed on the fly by player the video will have to be refreshed afterwards to reload all the sections.
/// </summary>
[Serializable]
public class VideoSection
{
    public string SectionName;
    /// <summary>
    /// Start position of this section within the video.
    /// </summary>
    public float TimeStamp;
}
