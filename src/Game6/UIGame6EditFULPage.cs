/*
 * Shows a row of option buttons, keeps one highlighted, and sends the chosen option to the server.
 * OpenEidtFULPage marks the starting button. Each click swaps sprites on the old and new buttons.
 * Confirm closes the panel and sends the selected button's name, parsed as an integer, through
 * UIGame6Root.SendSetFull. The only selection state is mSelectBtn, and the sprites are toggled
 * rather than assigned, so the highlight stays correct only if every button starts on mUnSelectSp.
 */
using UnityEngine;
using UnityEngine.UI;
using Poker7Proto;

namespace Game6
{
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        [SerializeField]
        private GameObject mUIRootObj;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Button mBkgButton;
        [SerializeField]
        private Button[] mSelectButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Sprite mSelectSp;
        [SerializeField]
        private Sprite mUnSelectSp;
        /// <summary>
        /// Button currently showing mSelectSp, whose name Confirm sends; it is cleared after
        /// sending.
        /// </summary>
        private Button mSelectBtn;

        public void OpenEidtFULPage(int index)
        {
            // index is one-based: index 1 selects mSelectButton[0], and 0 or a value above the
            // array length throws IndexOutOfRangeException.
            mSelectBtn = mSelectButton[index - 1];
            this.ChangeButtonSelect(mSelectButton[index - 1]);
        }

        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLOSE));
            MLPanelMgr.Close(UIGame6Config.S_GAME6_EDITFULPAGE);
            
        }
        
        private void OnDestroy()
        {
            base.OnDestroy();
            this.RemoveButtonListener();
        }

        private void Start()
        {
            base.Start();
            this.AddButtonListener();
        }

        #region 编辑控制项修改

        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(this.HandleCloseEvent);
            mBkgButton.onClick.AddListener(this.HandleCloseEvent);
            for (int i = 0; i < mSelectButton.Length; i++)
            {
                int index = i;
                // index is a per-iteration copy, so each lambda passes its own button instead of
                // the final loop value.
                mSelectButton[i].onClick.AddListener(() => { this.HandleSelectEvent(mSelectButton[index]); });
            }
            mConfirmButton.onClick.AddListener(this.HandleConfirmEvent);

            
        }

        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(this.HandleCloseEvent);
            mCloseButton = null;
            mBkgButton.onClick.RemoveListener(this.HandleCloseEvent);
            mBkgButton = null;
            for (int i = 0; i < mSelectButton.Length; i++)
            {
                int index = i;
                mSelectButton[i].onClick.RemoveListener(() => { this.HandleSelectEvent(mSelectButton[index]); });
                mSelectButton[i] = null;
            }
            mSelectButton = null;
            mConfirmButton.onClick.RemoveListener(this.HandleConfirmEvent);
            mConfirmButton = null;
        }

        /// <summary>
        /// Turns the previous highlight off and the new one on; clicking the already selected
        /// button toggles it twice, so it stays highlighted.
        /// </summary>
        private void HandleSelectEvent(Button btn)
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
            this.ChangeButtonSelect(mSelectBtn);
            this.ChangeButtonSelect(btn);
            mSelectBtn = btn;
        }

        private void HandleConfirmEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
            HandleCloseEvent();
            // The panel is closed before sending; int.Parse throws if the button's GameObject name
            // is not an integer.
            UIGame6Root.GetInstance().SendSetFull(int.Parse(mSelectBtn.name));
            mSelectBtn = null;
        }

        private void ChangeButtonSelect(Button btn)
        {
            // A null button, such as mSelectBtn before any selection, is ignored.
            if (btn != null)
            {
                Image buttonBg = btn.gameObject.GetComponent<Image>();
                // Flips between the two sprites; any sprite other than mSelectSp becomes
                // mSelectSp.
                buttonBg.sprite = buttonBg.sprite == mSelectSp ? mUnSelectSp : mSelectSp;
            }
        }
        #endregion
    }
}
