/*
 * Downloads the package of one slot-machine lobby tile when the version stored in PlayerPrefs
 * differs from the version in that game's asset-bundle entry, then opens the game. Init must run
 * first: it finds the entry whose game_id matches the tile's game id turned into a GameType name,
 * and every other method does nothing while no entry was found. PromptDownload shows an OK/Cancel
 * box, and OK sets _openWhenDone and starts the Download coroutine. Download fetches the file
 * list, then each file in turn, writing them under persistentDataPath/Bundles/<game_id>.
 * _isDownloading blocks a second run, and _openWhenDone decides whether progress goes to the
 * download page and whether Finish opens the game.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 老虎机大厅一个游戏块的下载: 游戏包 (资源清单 AssetBundleJson 里这个游戏的一项) 还没下载或版本旧了就要下载;
/// 先提示, 确定后逐个下载包里的文件并在下载页显示进度, 下完记下版本, 打开游戏
/// </summary>
internal sealed class UIDoItemDownScp : MonoBehaviour
{
    // 游戏包的文件清单 (游戏项的 manifest_url)
    [Serializable]
    private class BundleFileList
    {
        public string[] files;
    }

    /// <summary>
    /// PlayerPrefs key prefix; the full key is this plus game_id, and its value is the last version
    /// whose files were all written.
    /// </summary>
    private const string VersionKeyPrefix = "BundleVersion_";

    /// <summary>
    /// Matching AssetBundleJson entry, or null when Init found none; while null, NeedDownload
    /// returns false and StartDownload does nothing.
    /// </summary>
    private AssetBundleJsonBody _bundle;

    /// <summary>
    /// True from the start of Download until Finish; while set, NeedDownload reports false and
    /// StartDownload ignores calls.
    /// </summary>
    private bool _isDownloading;

    // 下载完后打开游戏 (提示后确定下载的那一块)
    private bool _openWhenDone;

    /// <summary>
    /// 找到这一块游戏的游戏包
    /// </summary>
    internal void Init()
    {
        // Cleared first so a failed lookup leaves no entry from an earlier Init.
        _bundle = null;
        AssetBundleJson bundles = GameManager.GetInstance().AssetBundleJson;
        string bundleName = GetBundleName();
        if (bundles == null || bundles.GameList == null || bundleName == null)
        {
            return;
        }
        // No break, so if several entries share the game_id the last one is kept.
        foreach (AssetBundleJsonBody body in bundles.GameList)
        {
            if (body.game_id == bundleName)
            {
                _bundle = body;
            }
        }
    }

    /// <summary>
    /// 游戏包还没下载, 或下载的版本不是最新的
    /// </summary>
    internal bool NeedDownload()
    {
        if (_bundle == null || _isDownloading)
        {
            return false;
        }
        // A game never downloaded has no stored key, so it differs from any non-empty entry
        // version; stored "3" against entry "4" also gives true.
        return PlayerPrefs.GetString(VersionKeyPrefix + _bundle.game_id, string.Empty) != _bundle.version;
    }

    /// <summary>
    /// 提示下载: 确定后 onStart (打开下载页), 再开始下载, 下完打开游戏
    /// </summary>
    internal bool PromptDownload(string promptText, Action onStart)
    {
        // Returns false without prompting when no message box page comes back; otherwise true,
        // before the player has answered.
        GameObject page = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        if (page == null)
        {
            return false;
        }
        page.GetComponent<UIMessageBoxPage>().ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
            LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), promptText, (MessageBoxResult result) =>
            {
                // The box closes on either answer; only OK goes on to the download.
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                if (result != MessageBoxResult.enMessageBoxResult_OK)
                {
                    return;
                }
                if (onStart != null)
                {
                    onStart();
                }
                // Set before StartDownload so the first ShowProgress(0) already reaches the page.
                // If a download is already running, StartDownload does nothing, but this flag
                // still makes that run show progress and open the game when it ends.
                _openWhenDone = true;
                StartDownload();
            });
        return true;
    }

    /// <summary>
    /// Downloads without prompting; unless PromptDownload set _openWhenDone, no progress is shown
    /// and the game is not opened afterwards.
    /// </summary>
    internal void StartDownload()
    {
        if (_bundle == null || _isDownloading)
        {
            return;
        }
        StartCoroutine(Download());
    }

    /// <summary>
    /// Turns the tile's numeric CurGameId into the GameType member name used as game_id; an id with
    /// no named member gives its digits from ToString, and a missing component or non-integer id
    /// gives null.
    /// </summary>
    private string GetBundleName()
    {
        int gameId;
        Evrolia.UIRoomSlotMachineItem item = GetComponent<Evrolia.UIRoomSlotMachineItem>();
        if (item == null || !int.TryParse(item.CurGameId, out gameId))
        {
            return null;
        }
        return ((GameType)gameId).ToString();
    }

    // 清单里的地址相对于 IP 配置数据的 assetbundle_url
    private static string GetUrl(string path)
    {
        // Absolute URLs pass through unchanged; anything else is appended to assetbundle_url with
        // no slash added, or to an empty prefix when there is no config.
        if (path.StartsWith("http://") || path.StartsWith("https://"))
        {
            return path;
        }
        JosnConfigData config = GameManager.GetInstance().JosnConfigData;
        return (config != null ? config.assetbundle_url : string.Empty) + path;
    }

    private IEnumerator Download()
    {
        _isDownloading = true;
        // Local copy so the whole run uses one entry even if Init replaces _bundle meanwhile.
        AssetBundleJsonBody bundle = _bundle;
        ShowProgress(0f);

        UnityWebRequest listRequest = UnityWebRequest.Get(GetUrl(bundle.manifest_url));
        yield return listRequest.SendWebRequest();
        // Any request error ends the run through Finish(false), which leaves the stored version
        // untouched so NeedDownload stays true.
        if (listRequest.error != null)
        {
            Debug.LogError("download " + bundle.game_id + ": " + listRequest.error);
            Finish(false);
            yield break;
        }
        BundleFileList list = JsonUtility.FromJson<BundleFileList>(listRequest.downloadHandler.text);
        // A list that fails to parse or has no files becomes an empty array; the loop is then
        // skipped and the version is still recorded.
        string[] files = list != null && list.files != null ? list.files : new string[0];

        string folder = Path.Combine(Application.persistentDataPath, "Bundles", bundle.game_id);
        Directory.CreateDirectory(folder);
        for (int i = 0; i < files.Length; i++)
        {
            // File URL is asserts_url joined to the list entry, then resolved through GetUrl.
            UnityWebRequest request = UnityWebRequest.Get(GetUrl(bundle.asserts_url + files[i]));
            yield return request.SendWebRequest();
            if (request.error != null)
            {
                Debug.LogError("download " + files[i] + ": " + request.error);
                Finish(false);
                yield break;
            }
            // Only the file name part is kept, so the folder is flat and two entries with the same
            // name end as one file.
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(files[i])), request.downloadHandler.data);
            // Progress after file i is (i+1)/count; with 4 files it reads 0.25, 0.5, 0.75, 1.
            ShowProgress((i + 1f) / files.Length);
            // With dowload_limit set, waits half a second between files but not after the last
            // one.
            if (bundle.dowload_limit && i + 1 < files.Length)
            {
                // 限速: 一个文件后歇一下
                yield return new WaitForSeconds(0.5f);
            }
        }
        // Written only after every file succeeded, so a failed run is retried at the next
        // NeedDownload check.
        PlayerPrefs.SetString(VersionKeyPrefix + bundle.game_id, bundle.version);
        Finish(true);
    }

    // 下载页显示提示后确定的那一块的进度
    private void ShowProgress(float progress)
    {
        if (_openWhenDone)
        {
            UIDoItemDownPageScp.UpdateProgress(progress);
        }
    }

    private void Finish(bool ok)
    {
        _isDownloading = false;
        // A download started without the prompt only clears the busy flag.
        if (!_openWhenDone)
        {
            return;
        }
        _openWhenDone = false;
        UIDoItemDownPageScp.UnloadPage();
        // The game opens only on success; a failure just closes the download page.
        if (ok && UIRoomSlotMachine.GetInstance() != null)
        {
            UIRoomSlotMachine.GetInstance().OpenGameById(GetComponent<Evrolia.UIRoomSlotMachineItem>().CurGameId);
        }
    }
}
