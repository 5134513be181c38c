/*
 * Drives an in-game side panel with two tabs: a chat tab of emoji and preset short-message
 * buttons, and a move-history tab that shows the game's moves as text. A setup call
 * (changeChatSetShow or its V twin) stores the caller's move list and renders it once. It then
 * instantiates one item per emoji and per common message returned by LobbyManager, slides the root
 * image in, and selects the tab content. Afterwards Update polls every tenth frame and re-renders
 * the move text only when the stored list differs from the last shown copy. Item clicks close the
 * active panel and send the chosen string through LobbyManager, while the close buttons first
 * slide the panel out.
 */
using DG.Tweening;
using LMGame;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4ChatPage : MonoBehaviour
{
    [SerializeField]
    Image mRootImage;
    [SerializeField]
    Button mCloseButton;
    [SerializeField]
    Button mCloseMask;
    [SerializeField]
    GameObject mEmotionRootObj;
    [SerializeField]
    GameObject mEmotionPrefabObj;
    [SerializeField]
    GameObject mShorMsgRootObj;
    [SerializeField]
    GameObject mShorMsgPrefabObj;
    [SerializeField]
    GameObject mChatTransFather;
    [SerializeField]
    GameObject mGameMoveTransFather;
    [SerializeField]
    Toggle mTapBarChat;
    [SerializeField]
    Toggle mTapBarGameMove;
    [SerializeField]
    Text mGameMoveText;
    [SerializeField]
    ScrollRect mGameMoveScroll;

    /// <summary>
    /// Passed whole to each emoji item's RefreshInfo; how an entry is picked is decided inside that
    /// item.
    /// </summary>
    [SerializeField]
    Sprite[] mEmojItemSprite = null;

    //棋局走法list原始数据
    List<string> mOriginalGameMoveList;
    //显示的走法列表
    List<string> mShowContentList = new List<string>();

    //仅显示最近的N条
    public static int MAX_LENGTH = 180;

    public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

    /// <summary>
    /// The two close-button listeners added here are removed again in OnDisable, so toggling the
    /// object off and on does not stack them.
    /// </summary>
    void OnEnable()
    {
        mCloseMask.onClick.AddListener(OnClickClose);
        mCloseButton.onClick.AddListener(OnClickClose);
        mTapBarChat.onValueChanged.AddListener(OnTapBarChatChange);
    }

    /// <summary>
    /// A setup call must run before Update first reaches refreshLbPlayMove, because the change
    /// check reads mOriginalGameMoveList. When LoginManager reports chat hidden, the chat tab is
    /// hidden and the move tab is forced on whatever isChatShow says.
    /// </summary>
    public void changeChatSetShow(List<string> list, bool isChatShow)
    {
        if (!LoginManager.GetInstance().IsShowChat())
        {
            isChatShow = false;
            mTapBarChat.gameObject.SetActive(false);
        }

        if (isChatShow)
        {
            mTapBarChat.isOn = true;
            mTapBarGameMove.isOn = false;
        }
        else
        {
            mTapBarChat.isOn = false;
            mTapBarGameMove.isOn = true;
        }

        // Stores the caller's list by reference, so moves the caller appends later are picked up
        // by the polling in Update.
        mOriginalGameMoveList = list;
        // Skips the change check: if both lists start empty, the check would report no change and
        // the text would keep whatever the prefab held.
        refreshLbPlayMove(false);

        List<ChatEmojItem> _itemInfos = LobbyManager.GetInstance().GetChatEmojList("4");
        for (int i = 0; i < _itemInfos.Count; i++)
        {
            GameObject _itemObj = GameObject.Instantiate(mEmotionPrefabObj);
            if (_itemObj != null)
            {
                // SetParent keeps the world transform by default, so scale and position are reset
                // afterwards to sit cleanly under the layout root.
                _itemObj.transform.SetParent(mEmotionRootObj.transform);
                _itemObj.transform.localScale = new Vector3(1, 1, 1);
                _itemObj.transform.localPosition = Vector3.zero;
                UIGame4ChatEmotionItem _item = _itemObj.GetComponent<UIGame4ChatEmotionItem>();
                if (_item != null)
                {
                    // Hands the item a reference back to this page.
                    _item.mFather = this;
                    _item.RefreshInfo(_itemInfos[i], mEmojItemSprite);
                }
            }
        }

        List<ChatCommonItem> _ccitemInfos = LobbyManager.GetInstance().GetChatComList("4");
        for (int i = 0; i < _ccitemInfos.Count; i++)
        {
            GameObject _itemObj = GameObject.Instantiate(mShorMsgPrefabObj);
            if (_itemObj != null)
            {
                _itemObj.transform.SetParent(mShorMsgRootObj.transform);
                _itemObj.transform.localScale = new Vector3(1, 1, 1);
                _itemObj.transform.localPosition = Vector3.zero;
                UIGame4ChatShortMsgItem _item = _itemObj.GetComponent<UIGame4ChatShortMsgItem>();
                if (_item != null)
                {
                    _item.mFather = this;
                    _item.ResetInfo(_ccitemInfos[i]);
                }
            }
        }

        // Layout is chosen by this GameObject's name ending in "v" (case-insensitive): that one
        // slides vertically to Y 244, the other horizontally to X -358, both over 0.4 s after a
        // 0.1 s delay.
        if (name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(244, 0.4f).SetDelay(0.1f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-358f, 0.4f).SetDelay(0.1f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
            });

        }

        // Runs after the toggles are set, so the shown container and UIGame4Root match the final
        // tab choice.
        SetTapContentShow();
    }

    /// <summary>
    /// Reverses the opening slide (Y to -244, or X to -778 in 0.25 s) and closes the current page
    /// only in the tween's completion callback, so the panel stays visible until the animation
    /// ends.
    /// </summary>
    void OnClickClose()
    {

        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        if (name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-244, 0.4f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
                MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-778f, 0.25f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
                MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
            });
        }

    }


    /// <summary>
    /// Closes at once without the slide, then sends the emoji with the true flag; common messages
    /// below send false and play no sound.
    /// </summary>
    public void OnItemClicked(GameObject obj, string ss)
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
        LobbyManager.GetInstance().SendChatLink(true, ss);
    }

    public void OnComItemClicked(GameObject obj, string ss)
    {
        MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
        LobbyManager.GetInstance().SendChatLink(false, ss);
    }


    //自动刷新棋局走法
    void Update()
    {
        //每10帧刷新一次
        if (Time.frameCount % 10 == 0)
        {
            // The check costs one pass over the list, so at 60 fps it runs about six times a
            // second.
            refreshLbPlayMove();
        }
    }

    //显示棋局走法转换而来的棋局象征信息
    void refreshLbPlayMove(bool checkCG = true)
    {
        if (checkCG)
        {
            bool _changed = false;

            //原始数据出现了变化
            if (mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for (int i = 0; i < mShowContentList.Count; i++)
                {
                    if (mShowContentList[i] != mOriginalGameMoveList[i])
                    {
                        _changed = true;
                        break;
                    }
                }
            }
            else
            {
                _changed = true;

            }

            //原始list没有发生变化，就不需要刷新了
            if (!_changed)
            {
                return;
            }
        }


        mShowContentList.Clear();
        // Copies the entries rather than the reference, so the next comparison can see later
        // changes to the caller's list.
        mShowContentList.AddRange(mOriginalGameMoveList);

        string _all = string.Empty;

        // Example with 200 moves and MAX_LENGTH 180: _start is 20, so entries 20 through 199 are
        // shown and the oldest 20 are dropped.
        int _start = mShowContentList.Count > MAX_LENGTH ? mShowContentList.Count - MAX_LENGTH : 0;

        for (int i = _start; i < mShowContentList.Count; i++)
        {
            // Every shown line, the last included, gets a trailing newline.
            _all += mShowContentList[i] + "\n";
        }

        mGameMoveText.text = _all;
        // Sets the text rect's height to the text's preferred height while keeping its width, so
        // the scroll content grows with the move list.
        mGameMoveText.GetComponent<UnityEngine.RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<UnityEngine.RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
    }

    /// <summary>
    /// isOn is ignored; the tab is read from the toggle inside SetTapContentShow. GetChild(1 -
    /// index) works only when this page is sibling 0 or 1 with its partner at the other index.
    /// SendMessage uses the default RequireReceiver, so Unity logs an error if no component there
    /// has SetTapContentShow.
    /// </summary>
    public void OnTapBarChatChange(bool isOn)
    {
        int index = this.gameObject.transform.GetSiblingIndex();
        transform.parent.GetChild(1 - index).SendMessage("SetTapContentShow");

        SetTapContentShow();
    }

    /// <summary>
    /// Same body as OnTapBarChatChange.
    /// </summary>
    public void OnTapBarChatChangeV(bool isOn)
    {
        int index = this.gameObject.transform.GetSiblingIndex();
        transform.parent.GetChild(1 - index).SendMessage("SetTapContentShow");

        SetTapContentShow();
    }

    /// <summary>
    /// Also invoked by name through SendMessage from the sibling page, so renaming it breaks that
    /// call.
    /// </summary>
    internal void SetTapContentShow()
    {
        if (mTapBarChat.isOn)
        {
            UIGame4Root.GetInstance().changeChat(true);

            mChatTransFather.gameObject.SetActive(true);
            mGameMoveTransFather.gameObject.SetActive(false);
        }
        else
        {
            UIGame4Root.GetInstance().changeChat(false);

            mChatTransFather.gameObject.SetActive(false);
            mGameMoveTransFather.gameObject.SetActive(true);
            // A normalized position of 0 scrolls to the bottom, where the newest moves are.
            mGameMoveScroll.verticalNormalizedPosition = 0f;
        }
    }

    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(OnClickClose);
        mCloseButton.onClick.RemoveListener(OnClickClose);
    }

    void OnDestroy()
    {
        // mGameMoveScroll and mEmojItemSprite are not cleared here.
        mRootImage = null;
        mCloseButton = null;
        mCloseMask = null;
        mEmotionRootObj = null;
        mEmotionPrefabObj = null;
        mShorMsgRootObj = null;
        mShorMsgPrefabObj = null;
        mTapBarChat = null;
        mTapBarGameMove = null;
        mGameMoveText = null;
    }

    /// <summary>
    /// Same behaviour as OnItemClicked; the emoji is sent with the true flag.
    /// </summary>
    public void OnItemClickedV(GameObject obj, string ss)
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
        LobbyManager.GetInstance().SendChatLink(true, ss);
    }

    /// <summary>
    /// Same behaviour as OnComItemClicked; no sound is played.
    /// </summary>
    public void OnComItemClickedV(GameObject obj, string ss)
    {
        MLPanelMgr.Close(MLPanelMgr.GetCurActivePageKey());
        LobbyManager.GetInstance().SendChatLink(false, ss);
    }

    /// <summary>
    /// Same body as changeChatSetShow; the slide direction still comes from the GameObject name,
    /// not from which method was called.
    /// </summary>
    public void changeChatSetShowV(List<string> list, bool isChatShow)
    {
        if (!LoginManager.GetInstance().IsShowChat())
        {
            isChatShow = false;
            mTapBarChat.gameObject.SetActive(false);
        }

        if (isChatShow)
        {
            mTapBarChat.isOn = true;
            mTapBarGameMove.isOn = false;
        }
        else
        {
            mTapBarChat.isOn = false;
            mTapBarGameMove.isOn = true;
        }

        mOriginalGameMoveList = list;
        refreshLbPlayMove(false);

        List<ChatEmojItem> _itemInfos = LobbyManager.GetInstance().GetChatEmojList("4");
        for (int i = 0; i < _itemInfos.Count; i++)
        {
            GameObject _itemObj = GameObject.Instantiate(mEmotionPrefabObj);
            if (_itemObj != null)
            {
                _itemObj.transform.SetParent(mEmotionRootObj.transform);
                _itemObj.transform.localScale = new Vector3(1, 1, 1);
                _itemObj.transform.localPosition = Vector3.zero;
                UIGame4ChatEmotionItem _item = _itemObj.GetComponent<UIGame4ChatEmotionItem>();
                if (_item != null)
                {
                    _item.mFather = this;
                    _item.RefreshInfo(_itemInfos[i], mEmojItemSprite);
                }
            }
        }

        List<ChatCommonItem> _ccitemInfos = LobbyManager.GetInstance().GetChatComList("4");
        for (int i = 0; i < _ccitemInfos.Count; i++)
        {
            GameObject _itemObj = GameObject.Instantiate(mShorMsgPrefabObj);
            if (_itemObj != null)
            {
                _itemObj.transform.SetParent(mShorMsgRootObj.transform);
                _itemObj.transform.localScale = new Vector3(1, 1, 1);
                _itemObj.transform.localPosition = Vector3.zero;
                UIGame4ChatShortMsgItem _item = _itemObj.GetComponent<UIGame4ChatShortMsgItem>();
                if (_item != null)
                {
                    _item.mFather = this;
                    _item.ResetInfo(_ccitemInfos[i]);
                }
            }
        }

        // Chooses the same name-based slide as changeChatSetShow.
        if (name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(244, 0.4f).SetDelay(0.1f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
            });
        }
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-358f, 0.4f).SetDelay(0.1f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(delegate
            {
            });

        }

        SetTapContentShow();
    }
}
