/*
 * Shows short text popups. Start loads the TIP prefab from Resources and takes this object's
 * Canvas. ShowMessage then puts the message into a new instance on top and destroys it after half
 * a second, so it must run after Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TIP : MonoBehaviour
{
    public GameObject Msg;
    public Transform _Canvas;

    private void Start()
    {
        Msg = Resources.Load("TIP", typeof(GameObject)) as GameObject;
        _Canvas = GetComponent<Canvas>().transform;
    }

    public void ShowMessage(string msg)
    {
        GameObject GO = Instantiate(Msg, _Canvas);
        GO.transform.GetChild(0).GetComponent<Text>().text = msg;
        GO.transform.SetAsLastSibling();
        if (!GO.activeInHierarchy)
            GO.SetActive(true);

        StartCoroutine(DestroyLater(GO));
    }

    public IEnumerator DestroyLater(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        DestroyImmediate(obj);
    }
}
