/*
 * Replays a three-phase pop each time it is enabled. The text grows from 0 to 1, holds, then
 * shrinks to 0 and deactivates itself.
 */
using UnityEngine;

public class anim_PopupText : MonoBehaviour {

    float delta;
    bool bl_stay, bl_down, bl_up;
    public bool bl_bonus;

	void Update () {

        if (bl_up)
        {
            // At speed 2, the vector length of root 3 takes about 0.87 s.
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, Time.deltaTime * 2f);
            if (transform.localScale == Vector3.one)
            {
                bl_stay = true;
                bl_up = false;
            }
        }

        if (bl_stay)
        {
            delta += Time.deltaTime;
            // The hold lasts 1.25 s for bonus text and 0.75 s otherwise.
            float f = bl_bonus ? 1.25f : 0.75f;
            if (delta >= f)
            {
                bl_down = true;
                bl_stay = false;
                delta = 0;
            }
        }

        if (bl_down)
        {
            // Shrinking at speed 8 takes about 0.22 s.
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, Time.deltaTime * 8f);
            if (transform.localScale == Vector3.zero)
            {
                bl_down = false;
                gameObject.SetActive(false);
            }
        }
	}

    private void OnEnable()
    {
        bl_up = true;
        transform.localScale = Vector3.zero;
    }
}
