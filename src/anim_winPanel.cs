/*
 * While win is set, cycles the image's hue at 30 degrees per second, one loop every 12 s, at half
 * saturation and 0.75 alpha. f persists between enables, so the hue resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class anim_winPanel : MonoBehaviour {

    public bool win;
    float f;
    Color c;
    Image i;
	
    private void OnEnable()
    {
        i = GetComponent<Image>();
        c = Color.HSVToRGB(f / 360f, 0.50f, 1);
        c.a = 0.75f;
        i.color = c;
    }

	void LateUpdate () {

        if (win)
        {
            f += Time.deltaTime * 30;
            if (f >= 360)
            {
                f = 0;
            }
            c = Color.HSVToRGB(f / 360f, 0.50f, 1);
            c.a = 0.75f;
            i.color = c;
        }
    }
}
