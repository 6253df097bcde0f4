/*
 * Plays effect and voice clips chosen by enum, and mutes or unmutes all audio while swapping
 * on/off icons. Awake publishes the component as instance and its sources as statics, so other
 * scripts can call it without a reference.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public enum eEffectSound { effect_shot, effect_hit, voice_man_hit, voice_woman_hit, effect_dialog, effect_click, effect_exit, effect_camera, effect_itemSelect};
    public static SoundManager instance = null;

    public GameObject soundTrue;
    public GameObject soundFalse;

    public AudioSource efxSource;
    public AudioSource voiceSource;
    public AudioSource bgmSource;

    static public AudioSource efxStaticSource;
    static public AudioSource voiceStaticSource;
    static public AudioSource bgmStaticSource;

    public AudioClip[] effectSound;

    void Awake() {
        instance = this;

        efxStaticSource = efxSource;
        voiceStaticSource = voiceSource;
        bgmStaticSource = bgmSource;
    }

    /// <summary>
    /// A value of 1 unmutes all three sources and shows soundTrue; any other value mutes them and
    /// shows soundFalse.
    /// </summary>
    public void SoundMuteOption(int i) {
        if (i == 1) {
            efxSource.mute = false;
            voiceSource.mute = false;
            bgmSource.mute = false;

            soundTrue.SetActive(true);
            soundFalse.SetActive(false);
        } else {
            efxSource.mute = true;
            voiceSource.mute = true;
            bgmSource.mute = true;

            soundTrue.SetActive(false);
            soundFalse.SetActive(true);
        }
    }

    public void VoiceSoundPlay(eEffectSound eclip) {
        // The enum value indexes effectSound, so the array order must match eEffectSound.
        // Assigning a new clip and calling Play cuts off whatever that source was playing.
        voiceSource.clip = effectSound[(int)eclip];
        voiceSource.Play();
    }

    public void EffectSoundPlay(eEffectSound eclip) {
        efxSource.clip = effectSound[(int)eclip];
        efxSource.Play();
    }
}
