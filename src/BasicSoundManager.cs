/*
 * Plays every game sound through two AudioSources: one for looping music and one shared by all
 * sound effects. Each effect method first sets the effects pitch and then plays its clip as a
 * one-shot at a fixed volume. Music speed is changed by setting the music pitch to 1.0, 1.2 or
 * 1.6. The mute setting is written to PlayerPrefs under "soundState" as 1 for muted and 0 for not
 * muted, either on request, when the app is paused, or when it quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicSoundManager : MonoBehaviour
{
    [SerializeField] private AudioSource mainMusicSrc;

    /// <summary>
    /// Writing this field directly does not mute anything; only Mute applies the value to both
    /// sources.
    /// </summary>
    public bool isMuted;

    [SerializeField] private AudioSource sfxSrc;
    [SerializeField] private AudioClip lightningSFX;
    [SerializeField] private AudioClip goldSkullSFK;
    [SerializeField] private AudioClip soundWooshSFX;
    [SerializeField] private AudioClip buttonHitSFX;
    [SerializeField] private AudioClip explosionSFX;
    [SerializeField] private AudioClip stretchSFX;
    [SerializeField] private AudioClip chestOpenSound;
    [SerializeField] private AudioClip actualChestOpen;
    [SerializeField] private AudioClip littleWoosh;
    [SerializeField] private AudioClip stoneTap;
    [SerializeField] private AudioClip podSFX;
    [SerializeField] private AudioClip milestone;
    [SerializeField] private AudioClip angelSound;
    [SerializeField] private AudioClip angelSoundShorty;

    public void Mute(bool muteSound) {
        isMuted = muteSound;
        mainMusicSrc.mute = isMuted;
        sfxSrc.mute = isMuted;
    }

    public void PlayOutWoosh() {
        // Pitch belongs to the shared effects source and stays set, so each method sets it again;
        // without this, the 2.0 from PlayZombieExplosionSound would carry over to the next effect.
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(soundWooshSFX, 1.0f);
    }

    public void PlayLightening() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(lightningSFX, .7f);
    }

    public void PlayAngels() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(angelSound, 1.0f);
    }

    public void PlayAngelsShorty() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(angelSoundShorty, 1.0f);
    }

    public void PlaySkullsAwarded() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(goldSkullSFK, 1.0f);
    }

    public void PlayButtonHitSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(buttonHitSFX, 1.0f);
    }

    public void PlayExplosionSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(explosionSFX, 1.0f);
    }

    public void PlayZombieExplosionSound() {
        // The same explosion clip played at double pitch, which makes it sound higher and shorter.
        sfxSrc.pitch = 2.0f;
        sfxSrc.PlayOneShot(explosionSFX, 1.0f);
    }

    public void PlayStretchSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(stretchSFX, 1.0f);
    }

    public void PlayChestOpeningSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(chestOpenSound, 1.0f);

        // Turns the music down while the chest sound plays, and the coroutine below turns it back
        // up.
        mainMusicSrc.volume = 0.3f;
        StartCoroutine(WaitSecondsThenIncreaseVolumeAgain());
    }

    IEnumerator WaitSecondsThenIncreaseVolumeAgain() {
        // Uses real time, so the 2 seconds pass even when Time.timeScale is 0. If the chest sound
        // plays twice within 2 seconds, the first coroutine restores the volume 2 seconds after
        // the first call.
        yield return new WaitForSecondsRealtime(2f);
        // Sets a fixed 0.75 rather than the volume the music had before it was turned down.
        mainMusicSrc.volume = 0.75f;
    }

    public void ActualChestOpenSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(actualChestOpen, 1.0f);
    }

    public void PlayLittleWoosh() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(littleWoosh, 1.0f);
    }

    public void PlayStoneTap() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(stoneTap, .5f);
    }

    public void PlayPodLevelSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(podSFX, .5f);
    }
    
    public void PlayMilestoneLevelSound() {
        sfxSrc.pitch = 1.0f;
        sfxSrc.PlayOneShot(milestone, 1.0f);
    }
    
    void Update()
    {

    }

    public bool IsPlayingFast() {
        // Returns true only at the 1.2 fast speed, so it returns false at the 1.6 super-fast
        // speed.
        if (mainMusicSrc.pitch == 1.2f) {
            return true;
        }
        return false;
    }

    public void PlayMainMusicFast() {
        if (mainMusicSrc.pitch != 1.2f) {
            mainMusicSrc.pitch = 1.2f;
        }
    }

    public void PlayMainMusicSuperFast() {
        if (mainMusicSrc.pitch != 1.6f) {
            mainMusicSrc.pitch = 1.6f;
        }
    }

    public void PlayMainMusicNormal() {
        if (mainMusicSrc.pitch != 1.0f) {
            mainMusicSrc.pitch = 1.0f;
        }
    }

    public void SaveSoundState() {
        // Writes the same 1 or 0 value as the pause and quit handlers, and Save stores it to disk
        // right away.
        if (isMuted) {
            PlayerPrefs.SetInt("soundState", 1);
        }
        else {
            PlayerPrefs.SetInt("soundState", 0);
        }
        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool paused) {
        // Saves only when the app goes into the background; resuming writes nothing.
        if (paused)
        {
            if (isMuted)
            {
                PlayerPrefs.SetInt("soundState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("soundState", 0);
            }

            PlayerPrefs.Save();

        }
    }
    
    void OnApplicationQuit() {
        if (isMuted)
        {
            PlayerPrefs.SetInt("soundState", 1);
        }
        else
        {
            PlayerPrefs.SetInt("soundState", 0);
        }

        PlayerPrefs.Save();
    }
}
