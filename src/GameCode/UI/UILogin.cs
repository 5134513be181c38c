/*
 * Starts the login screen. It hands the lobby and game music clips to LoginManager, plays lobby
 * music unless muted, then connects using the first IP entry in the game's JSON config. When that
 * entry has a non-empty ip, the screen shows "Test Mode", and the busy panel is raised before
 * connecting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILogin : MonoBehaviour
{
    [SerializeField]
    private Text showTestWord;

    [SerializeField]
    AudioClip mLobbyBGMClip;

    [SerializeField]
    AudioClip mGameBGMClip;

    // Use this for initialization
    void Start()
    {
        LoginManager.GetInstance().SetChip(mLobbyBGMClip, mGameBGMClip);
        // A missing key reads as 0, so music plays unless a nonzero value was stored.
        int vb = PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0);
        if (vb == 0)
        {

            SoundManager.GetInstance().PlayMusic(SoundDefine.LobbyMusic, true);
        }
        AddIpLink();
    }

    private void AddIpLink()
    {
        JosnConfigData fd = GameManager.GetInstance().JosnConfigData;
        if (fd != null)
        {
            List<IPData> ip_list = fd.ip_data;
            // With no config or an empty ip list, no connection is made and no busy panel is
            // shown.
            if (ip_list != null && ip_list.Count > 0)
            {
                IPData ipdata = ip_list[0];
                if (ipdata.ip != null && ipdata.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }

                MLPanelMgr.Show(MLPanelMgr.Busy, false);

                if (ipdata.ip == null || ipdata.ip == string.Empty)
                {
                    WsNetMgr.ConnService(ipdata.ip, ipdata.port);
                }
                else
                {
                    Boot.GetInstance().ConnectToServer(ipdata.ip, ipdata.port);
                }
            }
        }
    }
}
