/*
 * Moves the object back and forth along x around its start position and hides anything not tagged
 * Player that enters its trigger, playing a particle effect there.
 */
using UnityEngine;

public class scr_wall : MonoBehaviour
{
    Transform tr;
    Vector3 v3_right;
    Vector3 v3_left;
    bool bl_hin;
    public float radius = 30;
    public float speed = 2.5f;
    public float moveDist = 5;

    public float stärke = 1;

    public ParticleSystem ps;

    void Start()
    {
        tr = transform;
        v3_right = tr.position;
        v3_left = v3_right;
        // With moveDist 5 and start x 10, the ends are 7.5 and 12.5.
        v3_left.x -= moveDist / 2;
        v3_right.x += moveDist / 2;
    }
    void Update()
    {
        if (bl_hin)
        {
            // Lerp eases toward the end and would never quite arrive, so direction flips within
            // 0.25 units of it.
            tr.position = Vector3.Lerp(tr.position, v3_right, speed*Time.deltaTime);
            if (tr.position.x >= v3_right.x - .25f)
                bl_hin = false;
        }
        else
        {
            tr.position = Vector3.Lerp(tr.position, v3_left, speed*Time.deltaTime);
            if (tr.position.x <= v3_left.x + .25f)
                bl_hin = true;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
        {
            other.gameObject.SetActive(false);
            ps.transform.position = other.transform.position;
            ps.Play();
        }
    }
}
