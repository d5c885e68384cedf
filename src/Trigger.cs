/*
 * Removes objects that reach this trigger after one second. For Slice or Sliced tags it removes
 * their parent; for Metal or Desk tags it removes the object itself.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    [HideInInspector]
    private float time;

    bool startCount;
    private void Update()
    {
        if (startCount)
            time += Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Slice") || other.gameObject.CompareTag("Sliced"))
        {
            Destroy(other.transform.parent.gameObject, 1F);

            if (FindObjectOfType<Player>().StaticFirstTouch)
                return;

            // The timer starts on the first slice entry after the first-touch phase ends and only
            // ever counts up.
            startCount = true;
            if (time < 1)
                return;

            if (other.transform.parent.GetComponent<Sliceable>())
            {
                var s = other.transform.parent.GetComponent<Sliceable>().isSliced;
            }
        }
        else if (other.gameObject.CompareTag("Metal") || other.gameObject.CompareTag("Desk"))
            Destroy(other.gameObject, 1F);
    }
}
