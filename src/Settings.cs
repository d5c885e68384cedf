/*
 * Loads and saves the haptic and sound toggles, and haptics default to on. Sound is stored as the
 * mixer's Volume level in decibels: 0 for on and -80 for muted. The toggle reads as on only when
 * the stored value is 0. The Handle methods copy a toggle's new state into the setting and into
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Settings : Singleton<Settings>
{
    public bool Haptic => haptic;

    [SerializeField] private AudioMixer mainMixer;
    [SerializeField] private Toggle hapticToggle;
    [SerializeField] private Toggle soundsToggle;

    private bool haptic;

    void Start()
    {
        int playerPrefsHaptic = PlayerPrefs.GetInt("haptic", 1);

        haptic = playerPrefsHaptic == 1;
        hapticToggle.isOn = playerPrefsHaptic == 1;

        mainMixer.SetFloat("Volume", PlayerPrefs.GetFloat("sounds", 0));
        soundsToggle.isOn = (PlayerPrefs.GetFloat("sounds", 0) == 0);
    }

    public void HandleHaptics()
    {
        haptic = hapticToggle.isOn;
        PlayerPrefs.SetInt("haptic", hapticToggle.isOn ? 1 : 0);
    }

    public void HandleSounds()
    {
        mainMixer.SetFloat("Volume", soundsToggle.isOn ? 0 : -80);
        PlayerPrefs.SetFloat("sounds", soundsToggle.isOn ? 0 : -80);
    }
}
