/*
 * Defaults MusicGame2 to 1 on first run. Every frame it sets this object's AudioSource volume to 0
 * when the value is 0 and to 1 otherwise, so SoundToggle's changes apply on the next frame.
 */
using UnityEngine;

public class SoundManager2 : MonoBehaviour
{

    public Sprite[] m_AudioSprite;

    void Start()
    {
        if (!PlayerPrefs.HasKey("MusicGame2"))
        {
            PlayerPrefs.SetInt("MusicGame2", 1);
        }
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("MusicGame2") == 0)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1;
        }
    }

}
