/*
 * Plays game audio through one GameObject: the required AudioSource plays one-shot 2D effects, and
 * Awake adds two looping sources, one for music and one for background ambience. Static helpers
 * scale each effect's volume by GameController's sound setting, or by 1 when no GameController
 * exists. Music and background tracks come from serialized AudioObject arrays. Switching a track
 * runs a coroutine that fades the source out, swaps the clip, then fades in to that track's
 * volume. Awake must run before Play2dAudio uses the shared source, because the static sources are
 * only assigned there.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioObject
{
    public string name;
    public AudioClip clip;
    /// <summary>
    /// This is the target the fade-in climbs to when the entry becomes the active track, and
    /// ResumeMusic restores music to it directly.
    /// </summary>
    public float volume;
    public AudioObject(AudioClip clip, float volume = 1)
    {
        this.clip = clip;
        this.volume = volume;
    }
}
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites main with the newest instance and logs a warning if one was already
    /// set.
    /// </summary>
    public static AudioController main;
    //i will keep it private and use functions to change volumes of sources
    //volume will be based off player preferences and in game mechanics
    static AudioSource audioSource;

    static AudioSource musicSource;
    public AudioObject[] music;
    /// <summary>
    /// This holds the index of the active music entry. It starts at 0, which matches music[0]
    /// loaded in Awake, so ChangeMusic(0) does nothing at first.
    /// </summary>
    int currentMusic;
    static AudioSource backgroundSource;
    public AudioObject[] background;
    int currentBackground;

    static AudioEchoFilter echoFilter;

    private void Awake()
    {
        if (main != null) Debug.LogWarning("Multiple AudioControllers found");
        main = this;
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = 1f;

        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        // Music starts playing at volume 0, so it stays silent until ChangeMusic fades it in or
        // ResumeMusic sets its volume. ignoreListenerVolume keeps AudioListener.volume from
        // affecting it.
        musicSource.volume = 0f;
        musicSource.ignoreListenerVolume = true;
        musicSource.clip = music[0].clip;
        musicSource.Play();
        backgroundSource = gameObject.AddComponent<AudioSource>();
        backgroundSource.loop = true;
        backgroundSource.volume = 0f;
        backgroundSource.ignoreListenerVolume = false;
        backgroundSource.clip = background[0].clip;
        backgroundSource.Play();
        // The volume rises by deltaTime times speed each frame, so at speed 1 reaching a volume of
        // 0.5 takes about half a second.
        StartCoroutine(FadeIn(backgroundSource, 1f, background[0].volume));
    }
    public static void Play2dAudio(AudioClip clip, float originalVolume = 1f, bool useSeparateAudioSouce = false)
    {
        // PlayClipAtPoint creates a temporary source at the world origin, so the effect does not
        // share or cut into the main source.
        if (useSeparateAudioSouce)
        {
            AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, 0), SoundVolume() * originalVolume);
        }
        else
        {
            audioSource.PlayOneShot(clip, SoundVolume() * originalVolume);
        }
    }
    public static void Play3dAudio(AudioClip clip,Vector3 position,float originalVolume = 1f)
    {
        AudioSource.PlayClipAtPoint(clip, position, SoundVolume() * originalVolume);
    }
    public static void Play3dAudio(AudioClip clip, AudioSource source, float originalVolume = 1f)
    {
        // This replaces the given source's clip and restarts it, and the scaled volume stays on
        // that source afterwards.
        source.volume = originalVolume*SoundVolume();
        source.clip = clip;
        source.Play();
    }
    public void ChangeMusic(int num, float speed = 1f)
    {
        // A repeat of the current index, or an index past the end, is ignored. currentMusic
        // updates at once, so repeating the same call during a fade does nothing.
        if (num != currentMusic && num < music.Length)
        {
            StartCoroutine(ChangeAudio(music[num], musicSource, speed));
            currentMusic = num;
        }
    }
    public void ChangeBackground(int num, float speed = 1f)
    {
        if (num != currentBackground && num < background.Length)
        {
            StartCoroutine(ChangeAudio(background[num], backgroundSource, speed));
            currentBackground = num;
        }
    }
    public void EnableEcho(bool enable)
    {
        // The filter is static, so only one is added no matter how often echo is enabled.
        if (enable == true && echoFilter == null)
        {
            echoFilter = gameObject.AddComponent<AudioEchoFilter>();
        }
        else if (enable == false && echoFilter != null)
        {
            Destroy(echoFilter);
            echoFilter = null;
        }
    }
    public AudioClip[] menuForward;
    public AudioClip[] menuBack;
    public AudioClip[] menuExit;
    public AudioClip[] menuSide;
    public AudioClip[] menuBuy;

    public AudioClip[] playerJump1;
    public AudioClip[] playerJump2;
    public AudioClip[] playerSwordHit;
    public AudioClip[] playerSwordSwing;
    public AudioClip[] playerStep;
    public AudioClip[] playerLanding;
    public AudioClip[] playerDying;
    public AudioClip[] playerWallHit;
    public AudioClip[] playerWallBreak;
    public AudioClip[] playerSpikeDeath;

    public AudioClip[] enemyDying;
    public AudioClip[] enemyShooting;
    public AudioClip[] enemyCharging;

    public AudioClip[] bossLargeHum;
    public AudioClip[] bossSmallHum;

    public AudioClip[] pickupDream;
    public AudioClip[] pickupDream2;
    public AudioClip[] pickupDream3;
    public AudioClip[] pickupDream4;
    public AudioClip[] pickupDream5;
    public AudioClip[] pickupDream6;
    public AudioClip[] pickupDream7;
    public AudioClip[] pickupDream8;
    public AudioClip[] pickupDream9;
    public AudioClip[] pickupDream10;
    public AudioClip[] pickupMagnetTouch;
    public AudioClip[] pickupMagnetHum;
    public AudioClip[] pickupDashTouch;
    public AudioClip[] pickupDashHum;
    public AudioClip[] pickupFlameTouch;
    public AudioClip[] pickupFlameHum;
    
    public AudioClip[] explosionLarge;
    public AudioClip[] explosionSmall;
    public AudioClip[] barrelCollision;
    public AudioClip[] grenadeBounce;
    public AudioClip[] missleLauch;
    public AudioClip[] missleLoop;

    public AudioClip[] slamSmall;
    public AudioClip[] slamBig;

    /// <summary>
    /// Both fades are stepped inline through their enumerators, so the clip swap and the fade-in
    /// happen only after the volume reaches 0.
    /// </summary>
    IEnumerator ChangeAudio(AudioObject changeTo, AudioSource source,float fadeSpeed = 1f)
    {
        IEnumerator iter = FadeOut(source,fadeSpeed);
        while (iter.MoveNext())
		{
            yield return iter.Current;
		}
        source.clip = changeTo.clip;
        source.Play();
        iter = FadeIn(source, fadeSpeed, changeTo.volume);
        while (iter.MoveNext())
        {
            yield return iter.Current;
        }
    }
    IEnumerator FadeOut(AudioSource source, float speed = 1f)
    {
        while (source.volume > 0)
        {
            source.volume -= Time.deltaTime * speed;
            // The last step snaps to exactly 0. For example, at 60 fps and speed 1, a volume of
            // 0.5 drops about 0.017 per frame and ends after about 30 frames.
            if (source.volume < .01f) source.volume = 0;
            yield return null;
        }
    }
    public IEnumerator FadeIn(AudioSource source, float speed = 1f,float volMax = 1f)
    {
        while (source.volume < volMax)
        {
            source.volume += Time.deltaTime * speed;
            // The last step snaps to exactly volMax so the loop ends on the target.
            if (source.volume > volMax-.01f) source.volume = volMax;
            yield return null;
        }
    }
    public static float SoundVolume()
    {
        // Without a GameController, effects play at their original volume.
        if(GameController.main!=null)return GameController.main.soundVolume;
        return 1f;
    }
    #region mobilePausing
    void OnApplicationFocus()
    {
        // These events only pause the music. Restarting it is left to ResumeMusic, which plays
        // only while musicPause is false.
        if(GameController.main.musicPause)musicSource.Pause();
    }
    void OnApplicationPause()
    {
        if (GameController.main.musicPause) musicSource.Pause();
    }
    public void ResumeMusic()
    {
        if (!GameController.main.musicPause)
        {
            musicSource.Play();
            // The volume is restored to the current entry's value at once, with no fade.
            musicSource.volume = music[currentMusic].volume;
        }
    }
    public void PauseMusic()
    {
        musicSource.Pause();
        // The volume is set to 0 so the music stays silent until ResumeMusic or a track change
        // sets it again.
        musicSource.volume = 0;
    }
    #endregion
}
