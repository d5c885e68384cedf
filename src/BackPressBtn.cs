/*
 * Wires this object's Button, adding one if absent, so that a click asks the SDK manager to quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackPressBtn : MonoBehaviour
{
    private Button backBtn;

    public void Start()
    {
        backBtn = GetComponent<Button>();

        if (!backBtn) backBtn = gameObject.AddComponent<Button>();

        backBtn.onClick.AddListener(() => 
        {
            SDKManager.Instance.QuitByType();
        });
    }
}
