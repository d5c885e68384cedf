/*
 * Fades a full-screen image to opaque before a scene load and back to clear afterwards. The state
 * is static, so it survives the load. SetScene arms the fade-in, and Update raises alpha at 5 per
 * second, about 0.2 s from 0. Update then loads the scene at full opacity. An instance starting at
 * alpha 1 fades out and stops catching clicks.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Scr_Fade : MonoBehaviour {

    private Image img;
    private Color col;
    private static bool bl_forward;
    private static bool bl_aktiv = true;
    private static string s;

	void Start () {
        img = GetComponent<Image>();
        col = img.color;
        col.a = 1;
	}

    public static void SetScene(string scene)
    {
        s = scene;
        bl_aktiv = true;
        bl_forward = true;
    }

    void Update() {

        if (bl_aktiv)
        {
            if (bl_forward)
            {
                col.a += 5f * Time.deltaTime;
                if (col.a >= 1)
                {
                    // bl_forward is cleared before loading so that after the load the shared state
                    // fades out instead of loading again.
                    bl_forward = false;
                    SceneManager.LoadScene(s);
                }
            }
            else {
                col.a -= 5f * Time.deltaTime;
                if (col.a <= 0)
                {
                    bl_aktiv = false;
                    bl_forward = true;
                    col.a = 0;
                    img.raycastTarget = false;
                }
            }
            img.color = col;
        }
    }
}
