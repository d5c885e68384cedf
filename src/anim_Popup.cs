/*
 * Pops the object in each time it is enabled: scale grows from 0 to 1.2, then settles to 1.
 */
using UnityEngine;

public class anim_Popup : MonoBehaviour {

    Transform tr;
    bool up, down;

	private void Awake () {
        tr = transform;
    }

    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
        up = true;
    }

    void Update () {

        if (up)
        {
            // MoveTowards speed applies along the vector's length, which is 1.2 times root 3,
            // about 2.08. Growing therefore takes about 0.28 s, and settling takes about 0.09 s.
            // MoveTowards lands exactly on its target, so the equality checks end each phase.
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one * 1.2f, Time.deltaTime * 7.5f);
            if (transform.localScale == Vector3.one * 1.2f)
            {
                up = false;
                down = true;
            }
        }

        if (down)
        {
            transform.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one, Time.deltaTime * 3.75f);
            if (transform.localScale == Vector3.one)
            {
                down = false;
            }
        }
    }
}
