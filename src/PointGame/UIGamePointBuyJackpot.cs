/*
 * Lets the player choose one of three jackpot purchase amounts and shows the server's confirmed
 * choice with check marks. SetInfo stores the amounts and hides tiers of zero or less. Each button
 * handler either shows a shortfall tip or sends a BUY_JACKPOT game message with its tier's amount.
 * Replies reach OnRecvMessage only while the component is enabled; it shows a tip and calls
 * SetBuyJackpotMoney on this panel and on the optional linked panel, so both mark the same tier.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DominoProto;

namespace PointGame {
    public class UIGamePointBuyJackpot : MonoBehaviour {
        /// <summary>
        /// Optional second panel that gets the same check-mark update on a successful reply; when
        /// null, only this panel updates.
        /// </summary>
        [SerializeField]
        private UIGamePointBuyJackpot mSyncAnotherBuyScript;

        [SerializeField]
        private Button m500Button;
        [SerializeField]
        private Button m1000Button;
        [SerializeField]
        private Button m2000Button;

        [SerializeField]
        private Image m500CheckImg;
        [SerializeField]
        private Image m1000CheckImg;
        [SerializeField]
        private Image m2000CheckImg;

        [SerializeField]
        private Text m500Text;
        [SerializeField]
        private Text m1000Text;
        [SerializeField]
        private Text m2000Text;
        private Color mUnChooseColor = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
        private Color mChooseColor = new Color(255 / 255.0f, 214 / 255.0f, 25 / 255.0f, 255 / 255.0f);

        /// <summary>
        /// Tier amounts in button order; they stay 0 until SetInfo runs, and both the click
        /// handlers and SetBuyJackpotMoney rely on them.
        /// </summary>
        private int mBuyJackpotMoney1 = 0;
        private int mBuyJackpotMoney2 = 0;
        private int mBuyJackpotMoney3 = 0;
        /// <summary>
        /// Resets the view so no tier looks chosen, without touching the stored amounts or which
        /// buttons are visible.
        /// </summary>
        public void Init() {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }

        /// <summary>
        /// Must run before the buttons are used, since the handlers send whatever amounts are
        /// stored. This method only hides buttons, so one hidden by an earlier call is not shown
        /// again here.
        /// </summary>
        public void SetInfo(int money1, int money2, int money3) {
            mBuyJackpotMoney1 = money1;
            mBuyJackpotMoney2 = money2;
            mBuyJackpotMoney3 = money3;

            m500Text.text = MoneyUtil.FormatMoney(money1);
            m1000Text.text = MoneyUtil.FormatMoney(money2);
            m2000Text.text = MoneyUtil.FormatMoney(money3);

            if (money1 <= 0) {
                m500Button.gameObject.SetActive(false);
            }
            if (money2 <= 0) {
                m1000Button.gameObject.SetActive(false);
            }
            if (money3 <= 0) {
                m2000Button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Marks the tier whose stored amount equals money and unmarks the others, and 0 or less
        /// clears all marks. If money matches no tier, the marks stay as they were. If two tiers
        /// share an amount, the first wins: with amounts 500, 500, 2000 and money 500, only the
        /// first is marked.
        /// </summary>
        public void SetBuyJackpotMoney(int money) {
            if (money <= 0) {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
                return;
            }
            if (money == mBuyJackpotMoney1) {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            } else if (money == mBuyJackpotMoney2) {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            } else if (money == mBuyJackpotMoney3) {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Adding listeners here and removing them in OnDisable keeps handlers from stacking when
        /// the object is re-enabled.
        /// </summary>
        void OnEnable() {
            WsNetMgr.RegisterLogicTypeResponseListener("5", (int)enRobotCommand.BUY_JACKPOT, OnRecvMessage);

            m500Button.onClick.AddListener(On500ButtonClick);
            m1000Button.onClick.AddListener(On1000ButtonClick);
            m2000Button.onClick.AddListener(On2000ButtonClick);
        }

        void OnDisable() {
            WsNetMgr.UnRegisterLogicTypeResponseListener("5", (int)enRobotCommand.BUY_JACKPOT, OnRecvMessage);

            m500Button.onClick.RemoveListener(On500ButtonClick);
            m1000Button.onClick.RemoveListener(On1000ButtonClick);
            m2000Button.onClick.RemoveListener(On2000ButtonClick);
        }

        void Start() {

        }

        /// <summary>
        /// The three click handlers differ only in their tier's amount and check mark, and they
        /// send nothing when no account info is available.
        /// </summary>
        void On500ButtonClick() {
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);

            AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountBaseInfo();
            if (selfInfo != null) {
                long money = selfInfo.coin;

                // The coin check is skipped when this tier is already marked: with coin 300 and
                // amount 500, the tip appears only if the mark is off, and otherwise the request
                // is sent.
                if (money < mBuyJackpotMoney1 && !m500CheckImg.gameObject.activeSelf) {
                    ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else {
                    CS_SUBS_BUY_JACKPOT msg = new CS_SUBS_BUY_JACKPOT();
                    msg.jackpotVal = mBuyJackpotMoney1;
                    string loginKey = JsonUtility.ToJson(msg);
                    WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, (int)enRobotCommand.BUY_JACKPOT, loginKey);
                }
            }
        }

        void On1000ButtonClick() {
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);

            AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountBaseInfo();
            if (selfInfo != null) {
                long money = selfInfo.coin;

                if (money < mBuyJackpotMoney2 && !m1000CheckImg.gameObject.activeSelf) {
                    ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else {
                    CS_SUBS_BUY_JACKPOT msg = new CS_SUBS_BUY_JACKPOT();
                    msg.jackpotVal = mBuyJackpotMoney2;
                    string loginKey = JsonUtility.ToJson(msg);
                    WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, (int)enRobotCommand.BUY_JACKPOT, loginKey);
                }
            }
        }

        void On2000ButtonClick() {
            SoundManager.GetInstance().PlaySound(SoundDefine.DominoClick);

            AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountBaseInfo();
            if (selfInfo != null) {
                long money = selfInfo.coin;

                if (money < mBuyJackpotMoney3 && !m2000CheckImg.gameObject.activeSelf) {
                    ShowTips(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else {
                    CS_SUBS_BUY_JACKPOT msg = new CS_SUBS_BUY_JACKPOT();
                    msg.jackpotVal = mBuyJackpotMoney3;
                    string loginKey = JsonUtility.ToJson(msg);
                    WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, (int)enRobotCommand.BUY_JACKPOT, loginKey);
                }
            }
        }

        /// <summary>
        /// A null package is ignored. On success, jackpotVal 0 gives one tip and any other value a
        /// tip that includes the amount, and the marks on both panels follow jackpotVal. On
        /// failure, only a tip is shown and the marks are unchanged.
        /// </summary>
        private void OnRecvMessage(ShadowInfo pkg) {
            if (pkg != null) {
                string tips = string.Empty;

                SC_CMD_GAME_MESSAGE msgHead = pkg.Parse<SC_CMD_GAME_MESSAGE>();
                SC_SUBS_BUY_JACKPOT msgBody =
                   JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(msgHead.body.privatedata);

                if (msgBody.result) {
                    if(msgBody.jackpotVal == 0) {
                        tips = LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                    }
                    else {
                        tips = string.Format(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_1), msgBody.jackpotVal);
                    }

                    SetBuyJackpotMoney(msgBody.jackpotVal);

                    if (mSyncAnotherBuyScript != null) {
                        mSyncAnotherBuyScript.SetBuyJackpotMoney(msgBody.jackpotVal);
                    }
                }
                else {
                    tips = string.Format(LocManager.GetInstance().GetString(LocKey.KEY_GAME5_BUY_JACKPOT_TIPS_2), msgBody.jackpotVal);
                }

                ShowTips(tips);
            }
        }

        private void ShowTips(string txt) {
            GameManager.ShowMessage(txt, GameManager.MessageType.enType_Tip, string.Empty);
        }

        /// <summary>
        /// Only the buttons and labels are released here; the check images and linked panel keep
        /// their references.
        /// </summary>
        void OnDestroy() {
            m500Button = null;
            m1000Button = null;
            m2000Button = null;

            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }
    }
}
