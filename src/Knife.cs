/*
 * Swaps the knife's whole model for a broken model and back. Break destroys any earlier broken
 * copy before cloning the template under this transform, so at most one copy exists. Revive
 * removes that copy and shows the whole model again.
 */
using UnityEngine;
public class Knife : MonoBehaviour
{
    [SerializeField] private GameObject broken;
    [SerializeField] private GameObject whole;

    private GameObject temporalBroken;

    public void Break()
    {
        whole.SetActive(false);

        if (temporalBroken != null)
        {
            Destroy(temporalBroken);
            temporalBroken = null;
        }

        temporalBroken = Instantiate(broken, broken.transform.position, broken.transform.rotation, transform);
        temporalBroken.SetActive(true);
    }

    public void Revive()
    {
        if (temporalBroken != null)
        {
            Destroy(temporalBroken);
            temporalBroken = null;
        }

        whole.SetActive(true);
    }
}
