/*
 * Loads the connection config at startup, either from a web API or from a local Resources text
 * asset, and parses it as JosnConfigData. A result with at least one ip_data entry is stored on
 * GameManager and control moves to the CStateDownload state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UILogo : MonoBehaviour {

    private void Start()
    {

        //是否使用正式webserver
        if (Global.ApiRespond)
        {
            // Seconds since the epoch, taken against local time and appended as the time parameter
            // so each request URL differs.
            double timestamp = (System.DateTime.Now - new System.DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
            string url = Global.webServerApi + "?time=" + timestamp;
            //加载网络地址获取ip
            StartCoroutine(GetInfo(url));
        }
        else
        {
            //读取本地ip port解析数据
            string localurl = Global.DefaultIPPortJsonFilePath;
            TextAsset ta = Resources.Load(localurl) as TextAsset;
            if (ta != null)
            {
                GotFileCallback(ta.text);
            }
            else
            {
                Debug.Log(" Local data is null !!! ");
            }
        }
    }
    
    private IEnumerator GetInfo(string url)
    {

        WWW www = new WWW(url);
        yield return www;

        // Network errors are only logged; GotFileCallback runs just on a response without an
        // error.
        if (www != null && www.isDone)
        {
            if (www.error != null)
            {
                Debug.LogError(www.error);
            }
            else
            {
                GotFileCallback(www.text);
            }
        }
        else
        {
            Debug.LogError(" postData is null !!! ");
        }
    }

    private void GotFileCallback(string postData)
    {

        if (postData != null && postData.Length > 0)
        {
            JosnConfigData d = JsonUtility.FromJson<JosnConfigData>(postData);
            // Empty or unparsable text, or an empty ip_data list, is logged and the state change
            // does not happen.
            if (d != null && d.ip_data.Count > 0)
            {
                //改造动态更新
                GameManager.GetInstance().JosnConfigData = d;
                MainRoot.ChangeCtrl("CStateDownload", false);
            }
            else
            {
                Debug.LogError(" JosnConfigData parse error !!! ");
            }
        }
        else
        {
            Debug.LogError(" postData.text is null !!! ");
        }
    }

    private void OnDestroy()
    {
    }
}
