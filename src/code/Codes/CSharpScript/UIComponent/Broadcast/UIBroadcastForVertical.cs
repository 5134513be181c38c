/*
 * Scrolls broadcast messages across a horizontal and a vertical text. Every tenth frame, Update
 * calls CheckHasMsg. When no message is playing, it dequeues one from the LobbyManager queue and
 * drops it unless it starts with the current game id or '0'. It then strips that prefix and runs
 * two game-specific filters before Play. Play kills any running tweens and starts a looping
 * marquee on both texts. When a tween completes, bPlaying clears and the next message is tried at
 * once, and the root is hidden if none is waiting.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.SceneManagement;
public class UIBroadcastForVertical : MonoBehaviour {
    [SerializeField]
    private GameObject m_ShowRootH;
    [SerializeField]
    private GameObject m_ShowRootV;
    [SerializeField]
    private Text m_ValueTextH;
    [SerializeField]
    private Text m_ValueTextV;
    public string mCurGameId = "-1";
    /// <summary>
    /// Set true just before Play and cleared in each tween's OnComplete; while it is true,
    /// CheckHasMsg leaves the queue untouched.
    /// </summary>
    bool bPlaying = false;

    Tweener _showHTw = null;
    Tweener _showVTw = null;

    bool criteriaTest(ref string msg)
    {
        bool ret = true;
                // For game 7, a two-character prefix names a table type: "24", "36" and "50" must
                // match the current table, "00" passes for any table, and anything else is
                // dropped. Example: "36hello" at table T36 becomes "hello", while at T24 it
                // becomes null and returns false.
                if (mCurGameId.Equals("7"))
        {
            if (msg.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24)
                {
                    msg = null;
                    ret = false;
                }
            }
            else if (msg.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    msg = null;
                    ret = false;
                }
            }
            else if (msg.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    msg = null;
                    ret = false;
                }
            }
            else if (msg.StartsWith("00"))
            {
                ret = true;
            }
            else
            {
                msg = null;
                ret = false;
            }

            if (msg != null)
                msg = msg.Remove(0, 2);
        }

        return ret;
    }
	// Use this for initialization
	void Start () {
	    // "-1" means no id was set in the inspector, so the active scene name serves as the game
	    // id that message prefixes are compared against.
	    if(mCurGameId == "-1")
        {
            mCurGameId = SceneManager.GetActiveScene().name;
        }   		
	}

    public void Play(string msg)
    {
        // The display text is the part before the first '^'. For game 6 the second field is a
        // sound key: "Big win^jp1" shows "Big win" and plays "jp1".
        string[] msgArr = msg.Split('^');
        if (mCurGameId.CompareTo("6") == 0 && msgArr.Length>= 2 && UIGame6Root.GetInstance()!=null)
        {
            UIGame6Root.GetInstance().PlayJappySoundByKey(msgArr[1]);

        }
        // Kill(false) stops a tween without running its OnComplete, so replacing a message does
        // not clear bPlaying or hide the root.
        if (_showHTw != null)
            _showHTw.Kill(false);
        if (_showVTw != null)
            _showVTw.Kill(false);

        _showHTw = ShowBroadcast(m_ValueTextH, m_ShowRootH, msgArr[0]);
        _showVTw = ShowBroadcast(m_ValueTextV, m_ShowRootV, msgArr[0]);
     
    }

    bool criteriaTest2(ref string msg)
    {
        bool ret = true;
        if (mCurGameId.Equals("17"))
        {
            // For game 17, the text before '`' goes to ShowJackpotWinner and the text after it is
            // displayed; a message without '`' passes unchanged. This filter never rejects a
            // message.
            var msgarr = msg.Split('`');
            if (msgarr.Length > 1)
            {
                if (Evrolia.UIGame17Root.GetInstance() != null)
                {
                    Evrolia.UIGame17Root.GetInstance().ShowJackpotWinner(msgarr[0]);
                }
                msg = msgarr[1];
            }
            else
            {
                msg = msgarr[0];
            }
        }
        return ret;
    }

    Tweener ShowBroadcast(Text text, GameObject onlineShow, string msg)
    {
        if (text == null || onlineShow == null)
            return null;

        onlineShow.SetActive(true);
        text.text = msg;
        // Both tweens use the horizontal text's parent width and the horizontal preferredWidth for
        // their timing.
        float wScreen = m_ValueTextH.transform.parent.GetComponent<RectTransform>().rect.width;
        float wRptSpace = 100;
        float wbreakSpace = m_ValueTextH.preferredWidth + wScreen + wRptSpace;
        // Scrolls at 60 units per second. Example: a width of 800 and a text width of 300 give
        // (300+800+100)/60 = 20 s per pass, moving from x=850 to x=-350.
        float tbreak = wbreakSpace / 60;

        float xBegin = wScreen + wRptSpace / 2;
        float xEnd = -(text.preferredWidth + wRptSpace / 2);
        Vector3 vPos = text.rectTransform.anchoredPosition;
        vPos.x = xBegin;
        text.rectTransform.anchoredPosition = vPos;
        // Each of the three loops restarts from xBegin, and OnComplete fires only after the third
        // pass.
        return text.rectTransform.DOAnchorPosX(xEnd, tbreak).SetEase(Ease.Linear).SetLoops(3).OnComplete(() =>
        {
            bPlaying = false;
            if (!CheckHasMsg())
            {
                onlineShow.SetActive(false);
            }
        });
    }

    private void OnDestroy()
    {
        m_ValueTextH = null;
        m_ValueTextV = null;
    }

    public void ShowBroadcast(string mesg)
    {
    }


    bool CheckHasMsg()
    {
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Count > 0 && !bPlaying)
        {
            // At most one message is taken per call; one rejected below is already consumed and
            // not retried.
            string tempStr =LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Dequeue();
            if (string.IsNullOrEmpty(tempStr))
                return false;

            // Example with id "7": "736hi" has prefix "7", becomes "36hi" after the removal, and
            // criteriaTest turns it into "hi". Messages starting with '0' skip the id match but
            // still lose the same number of leading characters.
            string _gameId = tempStr.Substring(0, mCurGameId.Length);
            if (tempStr[0] != '0' && _gameId != mCurGameId)
            {
                tempStr = null;
                return false;
            }

            tempStr = tempStr.Remove(0, mCurGameId.Length);
            if (!criteriaTest(ref tempStr))
                return false;
                        if (!criteriaTest2(ref tempStr))
                return false;


            bPlaying = true;
            Play(tempStr);

            return true;
        }

        return false;
    }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            CheckHasMsg();
        }
    }
}
