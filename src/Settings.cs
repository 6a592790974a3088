/*
 * Holds a fixed volume constant for voice audio, exposed as Settings.VOICE_VOLUME.
 */
using UnityEngine;

public class Settings
{
    public const float VOICE_VOLUME = 0.75f;
}
