/*
 * Fetches an asset-bundle manifest over HTTP when the config has manifest_url, then moves to the
 * login state. The switch to login happens after a failed download too, and at once when no URL is
 * set. It runs as a coroutine because a state is not a MonoBehaviour.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 资源清单: 配置了 manifest_url 时先取清单, 然后进入登录
/// </summary>
public class CStateDownload : CStateBase
{
    public override void Enter()
    {
        JosnConfigData config = GameManager.GetInstance().JosnConfigData;
        if (config != null && !string.IsNullOrEmpty(config.manifest_url))
        {
            w.Coroutiner.StartCoroutine(LoadManifest(config.manifest_url));
        }
        else
        {
            MainRoot.ChangeCtrl("CStateLogin", false);
        }
    }

    private IEnumerator LoadManifest(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("manifest: " + www.error);
        }
        else
        {
            // On error the stored AssetBundleJson is left as it was.
            GameManager.GetInstance().AssetBundleJson = JsonUtility.FromJson<AssetBundleJson>(www.text);
        }
        MainRoot.ChangeCtrl("CStateLogin", false);
    }
}
