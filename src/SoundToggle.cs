using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    private SoundManager2 Manager;

    void Start()
    {
        Manager = FindObjectOfType<SoundManager2>();
        GetComponent<Button>().onClick.AddListener(() => Click());

        // Sprite index 0 means on and index 1 means off, and this must match the value stored in
        // MusicGame2, which SoundManager2 defaults to 1 (on).
        if (PlayerPrefs.GetInt("MusicGame2", 1) == 0)

            GetComponent<Image>().sprite = Manager.m_AudioSprite[1];

        else
            GetComponent<Image>().sprite = Manager.m_AudioSprite[0];
    }

    /// <summary>
    /// Flips the stored music flag between 0 and 1 and swaps the icon to match. SoundManager2
    /// applies the new volume on its next frame.
    /// </summary>
    public void Click()
    {
        if (PlayerPrefs.GetInt("MusicGame2") == 0)
        {
            GetComponent<Image>().sprite = Manager.m_AudioSprite[0];
            PlayerPrefs.SetInt("MusicGame2", 1);
        }
        else
        {
            GetComponent<Image>().sprite = Manager.m_AudioSprite[1];
            PlayerPrefs.SetInt("MusicGame2", 0);
        }
    }

}
