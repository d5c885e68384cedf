/*
 * Bobs the object between its starting pose and an offset pose. The offset moves world position by
 * (0.1, 0.25, 0.1) and adds 0.05 to local scale on x and z.
 */
using UnityEngine;

public class anim_water : MonoBehaviour {

    Transform tr;
    Vector3 v3_posDef, v3_pos, v3_eu = new Vector3(0, 0, -0.5f), v3_scaleDef, v3_scale;
    bool up = true;
	void Start () {
        tr = transform;
        v3_posDef = tr.position;
        v3_scaleDef = tr.localScale;

        v3_pos = v3_posDef + new Vector3(0.1f, 0.25f, 0.1f);
        v3_scale = v3_scaleDef + new Vector3(0.05f, 0, 0.05f);
    }
	
	void Update () {

        if (up)
        {
            tr.position = Vector3.MoveTowards(tr.position, v3_pos, Time.deltaTime * 0.5f);
            tr.localScale = Vector3.MoveTowards(tr.localScale, v3_scale, Time.deltaTime * 0.025f);
            // Direction flips only when both values arrive. The position leg, about 0.29 at 0.5
            // per second, takes about 0.57 s. The scale leg, about 0.071 at 0.025 per second,
            // takes about 2.8 s. So position waits at each end.
            if (tr.position == v3_pos && tr.localScale == v3_scale)
            {
                up = false;
            }

        }
        else {
            tr.position = Vector3.MoveTowards(tr.position, v3_posDef, Time.deltaTime * 0.5f);
            tr.localScale = Vector3.MoveTowards(tr.localScale, v3_scaleDef, Time.deltaTime * 0.025f);
            if (tr.position == v3_posDef && tr.localScale == v3_scaleDef)
                up = true;
        }
	}
}
