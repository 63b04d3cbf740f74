/*
 * Drives a settings panel. OpenSetting toggles the panel with the "Setting" tween and mirrors its
 * state on an indicator by flipping the indicator's x scale. The sound and music handlers flip the
 * mute flags in SoundSetting and show the matching on or off objects. Start syncs both toggles
 * from the stored flags before any click.
 */
using UnityEngine;
using DG.Tweening;

public class EasySetting : MonoBehaviour {
    public bool isHide;

    public bool isActivate;

    /// <summary>
    /// Two object sets: the On objects are visible while open is true and the Off objects while it
    /// is false. Check applies whichever matches open.
    /// </summary>
    [System.Serializable]
    public class AudioControl
    {
        public GameObject[] On;
         
        public GameObject[] Off;

        public bool open = true;

        public void Check()
        {
            if (open)
                Open();
            else
                Close();
        }

        public void Open()
        {
            for (int i=0;i< On.Length; i++)
            {
                On[i].SetActive(true);
            }

            for (int i = 0; i < Off.Length; i++)
            {
                Off[i].SetActive(false);
            }
        }

        public void Close()
        {
            for (int i = 0; i < On.Length; i++)
            {
                On[i].SetActive(false);
            }

            for (int i = 0; i < Off.Length; i++)
            {
                Off[i].SetActive(true);
            }
        }
    }

    public AudioControl sound;

    public AudioControl music;

    public RectTransform buttonShowState;

    public void OpenSetting()
    {
        // Each call flips the state, so the same button both opens and closes the panel.
        isActivate = !isActivate;

        if (isActivate)
        {
            buttonShowState.localScale = new Vector3(1, 1, 1);

            UITween.ShowTween("Setting");
        } else
        {

            UITween.HideTween("Setting");

            // A -1 x scale mirrors the indicator horizontally while the panel is closed.
            buttonShowState.localScale = new Vector3(-1, 1, 1);
        }

    }

    void Start()
    {
        // open is the inverse of the muted flag.
        sound.open = !SoundSetting.MixerMuted;

        music.open = !SoundSetting.MusicMuted;

        sound.Check();

        music.Check();
    } 

    public void OnSound()
    {
        // The flag is flipped first and open is derived from it, so the visuals follow
        // SoundSetting.
        SoundSetting.MixerMuted = !SoundSetting.MixerMuted;
        sound.open = !SoundSetting.MixerMuted;

        sound.Check();
    }

    public void OnMusic()
    {
        SoundSetting.MusicMuted = !SoundSetting.MusicMuted;
        music.open = !SoundSetting.MusicMuted;

        music.Check();
    }
}
