/*
 * Fetches ad switch settings from a backend over HTTP and stores part of the reply in an
 * AdSwitchData. Awake publishes the instance statically, and Start then requests with a fixed id
 * and version. GetAdData appends these as query parameters to the serialized base URL and runs a
 * coroutine. The coroutine waits for the response, logs any error, and otherwise reads is_free
 * from the JSON's data object.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class HttpsMgr : MonoBehaviour
{
    public static HttpsMgr Instance;

    public AdSwitchData adData;

    [SerializeField] string url = "https://backend.example/index.php/getNewSwitch?";

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Instance.GetAdData(15225, 3);
    }

    public void GetAdData(int openId,int version)
    {
        // A fresh object replaces the old one before the request, so readers see default values
        // until the reply arrives.
        adData = new AdSwitchData();

        string url = string.Empty;

        url += this.url;

        url += "id=" + openId.ToString();
        url += "&";
        url += "version=" + version.ToString();

        StartCoroutine(GetRequest(url));
    }

    IEnumerator GetRequest(string url)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
        {
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();
            if (!string.IsNullOrEmpty(webRequest.error))
            {
                Debug.LogError(webRequest.error);
            }
            else
            {
                Debug.Log(webRequest.downloadHandler.text);

                JsonData json = JsonMapper.ToObject(webRequest.downloadHandler.text)["data"];

                // int.Parse on the field's text throws if it is not an integer.
                adData.is_free = int.Parse(json["is_free"].ToString());

                print(adData.show_limit);
            }
        }
    }
}

/// <summary>
/// Holds the switch fields; of these, only is_free is filled by the request code.
/// </summary>
public class AdSwitchData
{
    public string showblank;
    public int id;
    public string product_name;
    public int m_switch;
    public string time_switch;
    public string rate;
    public string show_rate;
    public int show_limit;
    public string area;
    public int is_free;
    public int is_hide;
    public int interval;
    public int close_counts;
    public int ad_switch;
    public string ad_area;
}
