/*
 * Swaps the background track to a clip chosen by index from the music array, and sets the player's
 * volume.
 */
using UnityEngine;

public class ChangeBgMusic : MonoBehaviour
{

    public AudioClip[] music;
    public AudioSource musicPlayer;
    public void SetMusicFromArray(int index)
    {
        if (musicPlayer.isPlaying)
        {
            musicPlayer.Stop();
        }
        musicPlayer.clip = music[index];
        musicPlayer.Play();
    }
    public void SetMusicVolume(float val)
    {
        musicPlayer.volume = val;
    }
}
