/*
 * Hides this consent panel once accepted, storing and saving the flag in scr_Perm. Later starts
 * hide it at once.
 */
using UnityEngine;

public class Scr_PP : MonoBehaviour
{
    void Start()
    {
        if (scr_Perm.accept)
        {
            Accept();
        }
    }

    public void Accept()
    {
        gameObject.SetActive(false);
        scr_Perm.accept = true;
        scr_Perm.Save();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/policy");
    }
}
