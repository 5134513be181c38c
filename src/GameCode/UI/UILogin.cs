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
        LoginManager.GetInstance().SetBGM(mLobbyBGMClip, mGameBGMClip);
        int vb = PlayerPrefs.GetInt(PrefsKeys.MusicMuted, 0);
        if (vb == 0)
        {

            SoundManager.GetInstance().PlayLoopMusicMusic(SoundDefine.LobbyMusic, false);
        }
        AddIpLink();
    }

    private void AddIpLink()
    {
        JosnConfigData fd = GameManager.GetInstance().GetJosnConfigData();
        if (fd != null)
        {
            List<IPData> ip_list = fd.ip_data;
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

                UIManager.ShowBusing(UIManager.ConnectingView, false);

                if (ipdata.ip == null || ipdata.ip == string.Empty)
                {
                    NetManager.GetHttpConfig();
                }
                else
                {
                    Boot.GetInstance().ConnectSocketServer(ipdata.ip, ipdata.port);
                }
            }
        }
    }
}
