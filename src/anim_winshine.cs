/*
 * Spins the object about its local z at 12 degrees per second, one turn per 30 s. The spin runs in
 * the negative direction when bl_left is set.
 */
using UnityEngine;

public class anim_winshine : MonoBehaviour {

    Transform tr;
    public bool bl_left;
    void Start () {
        tr = transform;
	}
	
	void Update () {
        if (bl_left)
        {
            tr.localEulerAngles += Vector3.forward * (-1 * Time.deltaTime * 12);
        }
        else {
            tr.localEulerAngles += Vector3.forward * (Time.deltaTime * 12);
        }
	}
}
