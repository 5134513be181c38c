/*
 * A room-list row for the Gaple game. OnCreate fills it from a oneRoom record: room id, minimum
 * bet, the fast flag, a play or full badge, seat head icons and names. Start hooks the play button
 * and OnDestroy unhooks it. A click plays a sound and passes the stored room id to
 * onRoomEnterClick. The size and position members let a list layout place the row through its
 * RectTransform.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GAPLEProto;

namespace Valravik
{
    internal class UIRoomGaplePageItem : MonoBehaviour
    {
        [SerializeField]
        protected Button m_PlayButton;

        [SerializeField]
        protected Text m_RoomIDTxt;

        [SerializeField]
        protected Text m_MinBetTxt;

        [SerializeField]
        protected Text[] m_SeatNameAry;

        [SerializeField]
        protected Image[] m_SeatHeadAry;

        [SerializeField]
        protected GameObject m_PlayGo;

        [SerializeField]
        protected GameObject m_FullGo;

        [SerializeField]
        protected GameObject m_FastGo;

        /// <summary>
        /// Receives the room id, not the row index, when the play button is clicked.
        /// </summary>
        internal Action<int> onRoomEnterClick;

        protected int _index = -1;

        protected int _roomId;

        /// <summary>
        /// The GameObject name doubles as a cache key. If it already equals the index (for example
        /// name "3" with index 3), OnCreate returns false and leaves every field untouched, even
        /// when info differs from last time.
        /// </summary>
        internal virtual bool OnCreate(int index, oneRoom info)
        {
            gameObject.SetActive(true);
            if (gameObject.name == index.ToString())
            {
                return false;
            }

            this.name = index.ToString();

            // The room id is shown as bare digits at size 22, and the blind is shown in money
            // format at size 20.
            m_RoomIDTxt.SetTextShowWithPoint(info.roomId, false, 22);
            m_MinBetTxt.SetTextShowWithPoint(info.blind, true, 20);
            m_FastGo.SetActive(info.fast);

            // Four players counts as full: 3 shows the play badge, and 4 or more shows the full
            // badge.
            m_PlayGo.SetActive(info.playerCount < 4);
            m_FullGo.SetActive(info.playerCount >= 4);

            // Only seats that have both an icon slot and an icon entry are filled. A seat whose
            // icon lookup gives no sprite is hidden again, and slots past the icon count are
            // hidden.
            int count = Mathf.Min(info.playerIcon.Length, m_SeatHeadAry.Length);
            for (int i = 0; i < count; i++)
            {
                m_SeatHeadAry[i].transform.parent.gameObject.SetActive(true);
                m_SeatHeadAry[i].sprite = HeadIconUtil.GetHeadIcon(info.playerIcon[i]);
                if (m_SeatHeadAry[i].sprite == null)
                {
                    m_SeatHeadAry[i].transform.parent.gameObject.SetActive(false);
                }
            }
            for (int i = count; i < m_SeatHeadAry.Length; i++)
            {
                m_SeatHeadAry[i].transform.parent.gameObject.SetActive(false);
            }

            // Name texts beyond the number of supplied names are not cleared, so they keep
            // whatever they showed before.
            count = Mathf.Min(info.playerName.Length, m_SeatNameAry.Length);
            for (int i = 0; i < count; i++)
            {
                m_SeatNameAry[i].SetText(info.playerName[i], 16);
            }

            _roomId = info.roomId;
            _index = index;
            return true;
        }

        private void OnDestroy()
        {
            if (m_PlayButton != null)
            {
                m_PlayButton.onClick.RemoveListener(OnBtnClick);
                m_PlayButton = null;
            }
        }

        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        public float ItemHeight
        {
            // Assumes the row's transform is a RectTransform and reads its sizeDelta height.
            get { return (transform as RectTransform).sizeDelta.y; }
        }
        public float ItemWidth
        {
            get { return (transform as RectTransform).sizeDelta.x; }
        }
        public void setPosition(Vector2 anchoredPosition)
        {
            (transform as RectTransform).anchoredPosition = anchoredPosition;
        }

        void Start()
        {
            if (m_PlayButton != null)
            {
                m_PlayButton.onClick.AddListener(OnBtnClick);
            }

        }

        protected virtual void OnBtnClick()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            if (onRoomEnterClick != null)
            {
                onRoomEnterClick(_roomId);
            }
        }
    }
}
