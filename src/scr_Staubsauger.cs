/*
 * Pulls balls toward this trigger: while an object tagged Ball is inside, its velocity is set each
 * physics step to 15 units per second horizontally toward this object.
 */
using UnityEngine;

public class scr_Staubsauger : MonoBehaviour
{
    Transform tr;
    Vector3 v3_dir;

    void Start()
    {
        tr = transform;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            v3_dir = tr.position - other.transform.position;
            // Setting velocity directly also cancels the ball's vertical speed.
            v3_dir.y = 0;
            v3_dir = Vector3.Normalize(v3_dir);
            other.GetComponent<Rigidbody>().velocity = v3_dir * 15;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Ball")
        {
            v3_dir = tr.position - other.transform.position;
            v3_dir.y = 0;
            v3_dir = Vector3.Normalize(v3_dir);
            other.GetComponent<Rigidbody>().velocity = v3_dir * 15;
        }
    }
}
