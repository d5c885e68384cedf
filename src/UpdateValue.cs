/*
 * Each frame, writes scr_Perm.i_gems into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateValue : MonoBehaviour
{

    Text m_text;
    void Update()
    {
        m_text = GetComponent<Text>();
        m_text.text = scr_Perm.i_gems.ToString();
    }
}
