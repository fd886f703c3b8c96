/*
 * Declares sound control: muting, unmuting and setting a volume level.
 */
using UnityEngine;
using Utility;

public interface ISoundManager
{
    void Mute();

    void UnMute();

    void SetVolume(float volume);
}
