/*
 * Drives a quick-seat panel with a horizontal and a vertical button set that mirror each other:
 * table-limit tabs, speed tabs, a search button and a close button. Show reuses the instance kept
 * in _ptr or opens the panel, then calls Init. Init adds listeners once, paints the tab highlights
 * from the static indices on UIQuickSeatPage, and then either asks LobbyManager for seat info or
 * rebuilds the options from cached info. Event 19 from GlobalEventNotify rebuilds the options once
 * info is available. Search sends the chosen indices, and Update re-enables search after one
 * second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;

namespace Valravik
{
	internal class UIGame42QuickSeatPage : MonoBehaviour
	{
		/// <summary>
		/// Set once Show finds the component; later Show calls reactivate this instance and run
		/// Init again instead of opening the panel anew.
		/// </summary>
		private static UIGame42QuickSeatPage _ptr;

		[Header("Horizontal")]
		[SerializeField]
		private Button m_CloseBtnH;

		[SerializeField]
		private Button m_SearchBtnH;

		[SerializeField]
		private Button[] m_TableLimitTapBarH;

		[SerializeField]
		private Button[] m_SpeedLimitTapBarH;

		[Header("Vertical")]
		[SerializeField]
		private Button m_CloseBtnV;

		[SerializeField]
		private Button m_SearchBtnV;

		[SerializeField]
		private Button[] m_TableLimitTapBarV;

		[SerializeField]
		private Button[] m_SpeedLimitTapBarV;

		private Color _textChooseBlack = new Color(0f, 0f, 0f, 1f);

		private Color _textUnChooseWhite = new Color(1f, 1f, 1f, 1f);

		private string _gameId = string.Empty;

		/// <summary>
		/// Real-time moment after which the search buttons are re-enabled; -1 means nothing is
		/// pending, which Update tests with &gt; 0.
		/// </summary>
		private float _nextShowSearchButtonTime = -1f;

		/// <summary>
		/// Init runs on every Show, so this flag stops click handlers and the event-19 subscription
		/// from being added again each time.
		/// </summary>
		private bool _listenersAdded;

		private void Init(string gameId)
		{
			_gameId = gameId;
			if (!this._listenersAdded)
			{
			this._listenersAdded = true;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(19, new GlobalEventNotify.GlobalDelegate(this.OnQuickSeatInfo));
			for (int i = 0; i < this.m_TableLimitTapBarH.Length; i++)
			{
				Button button = this.m_TableLimitTapBarH[i];
				// The tab index is the button's GameObject name parsed as an int, so tabs must be
				// named "0", "1" and so on. The per-iteration local gives each lambda its own
				// button.
				button.onClick.AddListener(() => this.OnTableLimitClick(int.Parse(button.gameObject.name)));
			}
			for (int i2 = 0; i2 < this.m_TableLimitTapBarV.Length; i2++)
			{
				Button button = this.m_TableLimitTapBarV[i2];
				button.onClick.AddListener(() => this.OnTableLimitClick(int.Parse(button.gameObject.name)));
			}
			for (int i3 = 0; i3 < this.m_SpeedLimitTapBarH.Length; i3++)
			{
				Button button = this.m_SpeedLimitTapBarH[i3];
				button.onClick.AddListener(() => this.OnSpeedLimitClick(int.Parse(button.gameObject.name)));
			}
			for (int i4 = 0; i4 < this.m_SpeedLimitTapBarV.Length; i4++)
			{
				Button button = this.m_SpeedLimitTapBarV[i4];
				button.onClick.AddListener(() => this.OnSpeedLimitClick(int.Parse(button.gameObject.name)));
			}
			this.m_SearchBtnH.onClick.AddListener(this.OnSearchClick);
			this.m_CloseBtnH.onClick.AddListener(this.OnCloseClick);
			this.m_SearchBtnV.onClick.AddListener(this.OnSearchClick);
			this.m_CloseBtnV.onClick.AddListener(this.OnCloseClick);
			}
			this.RefreshTableLimitTabs();
			this.RefreshSpeedLimitTabs();
			// Requests info when nothing is cached or the cache belongs to another game type;
			// otherwise the cached info is used at once.
			if (LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo() == null || LMMonoSingleton<LobbyManager>.GetInstance().GetCurrentQuickSeatGameType().CompareTo(gameId) != 0)
			{
				LMMonoSingleton<LobbyManager>.GetInstance().ReqestQuickFastSeatInfo(gameId);
				LMMonoSingleton<LobbyManager>.GetInstance().SetCurrentQuickSeatGameType(this._gameId);
			}
			else
			{
				this.RefreshSeatOptions();
			}
		}

		private void OnTableLimitClick(int index)
		{
			Debug.LogError((object)("onClick:" + index));
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
			// The index is static on UIQuickSeatPage, so the choice survives reopening and is
			// shared with that class.
			UIQuickSeatPage.sTableLimitIndex = index;
			this.RefreshTableLimitTabs();
			// A new table limit changes which player counts and speeds exist, so the options are
			// rebuilt; a speed click only repaints its tabs.
			this.RefreshSeatOptions();
		}

		private void RefreshTableLimitTabs()
		{
			for (int i = 0; i < this.m_TableLimitTapBarH.Length; i++)
			{
				this.SetTabSelected(this.m_TableLimitTapBarH[i], i == UIQuickSeatPage.sTableLimitIndex);
			}
			for (int j = 0; j < this.m_TableLimitTapBarV.Length; j++)
			{
				this.SetTabSelected(this.m_TableLimitTapBarV[j], j == UIQuickSeatPage.sTableLimitIndex);
			}
		}

		private void RefreshSpeedLimitTabs()
		{
			for (int i = 0; i < this.m_SpeedLimitTapBarH.Length; i++)
			{
				this.SetTabSelected(this.m_SpeedLimitTapBarH[i], i == UIQuickSeatPage.sSpeedLimitIndex);
			}
			for (int j = 0; j < this.m_SpeedLimitTapBarV.Length; j++)
			{
				this.SetTabSelected(this.m_SpeedLimitTapBarV[j], j == UIQuickSeatPage.sSpeedLimitIndex);
			}
		}

		private void OnSpeedLimitClick(int index)
		{
			Debug.LogError((object)("onClick:" + index));
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
			UIQuickSeatPage.sSpeedLimitIndex = index;
			this.RefreshSpeedLimitTabs();
		}

		/// <summary>
		/// A selected tab shows its child "Image" and gets black "Text"; an unselected tab hides
		/// the image and gets white text. Missing children are skipped.
		/// </summary>
		private void SetTabSelected(Button button, bool selected)
		{
			Transform transform = button.transform.Find("Image");
			if (transform != null)
			{
				if (!selected)
				{
					transform.gameObject.SetActive(false);
				}
				else
				{
					transform.gameObject.SetActive(true);
				}
			}
			Transform transform2 = button.transform.Find("Text");
			if (transform2 != null)
			{
				if (!selected)
				{
					transform2.GetComponent<Text>().color = _textUnChooseWhite;
				}
				else
				{
					transform2.GetComponent<Text>().color = _textChooseBlack;
				}
			}
		}

		/// <summary>
		/// The first pass settles the player index for the current table, and the second shows only
		/// the speed tabs offered for that table and player pair.
		/// </summary>
		private void RefreshSeatOptions()
		{
			ClientProto.SC_CMD_QUICKSEAT_INFO_body sCCMDQUICKSEATINFOBody = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
			if (sCCMDQUICKSEATINFOBody != null)
			{
				bool flag = false;
				int num = 10000;
				for (int i = 0; i < this.m_SpeedLimitTapBarH.Length; i++)
				{
					this.m_SpeedLimitTapBarH[i].gameObject.SetActive(false);
				}
				for (int i2 = 0; i2 < this.m_SpeedLimitTapBarV.Length; i2++)
				{
					this.m_SpeedLimitTapBarV[i2].gameObject.SetActive(false);
				}
				for (int i3 = 0; i3 < sCCMDQUICKSEATINFOBody.openThings.Length; i3++)
				{
					// Room type is table index + 2 and the player index is maxPlayer - 2, and only
					// maxPlayer 2..9 counts. For example, table index 1 matches roomType 3, and
					// entries with maxPlayer 4 and 6 give candidates 2 and 4, so num ends at 2.
					if (UIQuickSeatPage.sTableLimitIndex + 2 == sCCMDQUICKSEATINFOBody.openThings[i3].roomType && sCCMDQUICKSEATINFOBody.openThings[i3].maxPlayer < 10 && sCCMDQUICKSEATINFOBody.openThings[i3].maxPlayer > 1)
					{
						if (sCCMDQUICKSEATINFOBody.openThings[i3].maxPlayer - 2 == UIQuickSeatPage.sPlayerLimitIndex)
						{
							flag = true;
						}
						if (num > sCCMDQUICKSEATINFOBody.openThings[i3].maxPlayer - 2)
						{
							num = sCCMDQUICKSEATINFOBody.openThings[i3].maxPlayer - 2;
						}
					}
				}
				// A stored player index with no matching entry falls back to the smallest
				// candidate; num still at 10000 means nothing matched, so the index becomes 0.
				if (!flag)
				{
					if (num > 100)
					{
						UIQuickSeatPage.sPlayerLimitIndex = 0;
					}
					else
					{
						UIQuickSeatPage.sPlayerLimitIndex = num;
					}
				}
				bool flag2 = false;
				int num2 = 10000;
				for (int i4 = 0; i4 < sCCMDQUICKSEATINFOBody.openThings.Length; i4++)
				{
					if (UIQuickSeatPage.sTableLimitIndex + 2 == sCCMDQUICKSEATINFOBody.openThings[i4].roomType && UIQuickSeatPage.sPlayerLimitIndex + 2 == sCCMDQUICKSEATINFOBody.openThings[i4].maxPlayer)
					{
						// Speed index is 1 for fast rooms and 0 otherwise, and it indexes the
						// speed tab arrays directly.
						int num3 = (!sCCMDQUICKSEATINFOBody.openThings[i4].isFast) ? 0 : 1;
						if (UIQuickSeatPage.sSpeedLimitIndex == num3)
						{
							flag2 = true;
						}
						if (num2 > num3)
						{
							num2 = num3;
						}
						// Every speed tab was hidden above, so only the speeds offered for this
						// table and player count become visible.
						if (!this.m_SpeedLimitTapBarH[num3].gameObject.activeSelf)
						{
							this.m_SpeedLimitTapBarH[num3].gameObject.SetActive(true);
						}
						if (!this.m_SpeedLimitTapBarV[num3].gameObject.activeSelf)
						{
							this.m_SpeedLimitTapBarV[num3].gameObject.SetActive(true);
						}
					}
				}
				// Same fallback as for players: keep the speed if it is offered, else take the
				// lowest offered one, else 0.
				if (!flag2)
				{
					if (num2 > 100)
					{
						UIQuickSeatPage.sSpeedLimitIndex = 0;
					}
					else
					{
						UIQuickSeatPage.sSpeedLimitIndex = num2;
					}
				}
				this.RefreshSpeedLimitTabs();
			}
		}

		internal static void Show(string gameId)
		{
			if (_ptr != null)
			{
				_ptr.gameObject.SetActive(true);
				_ptr.Init(gameId);
				return;
			}
			// With no instance yet, the panel comes from MLPanelMgr. A null object or a missing
			// component leaves _ptr null and Init unrun.
			GameObject gameObject = MLPanelMgr.Show(MLPanelMgr.Game42QuickSeat, false);
			if (gameObject != null)
			{
				_ptr = gameObject.GetComponent<UIGame42QuickSeatPage>();
				if (_ptr != null)
				{
					_ptr.Init(gameId);
				}
			}
		}

		private void OnQuickSeatInfo(int eventId, object data)
		{
			ClientProto.SC_CMD_QUICKSEAT_INFO_body sCCMDQUICKSEATINFOBody = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
			if (sCCMDQUICKSEATINFOBody != null)
			{
				this.RefreshSeatOptions();
			}
		}

		private void OnSearchClick()
		{
			this.m_SearchBtnH.enabled = false;
			this.m_SearchBtnV.enabled = false;
			// The search buttons are disabled here, and Update re-enables them once one second of
			// real time has passed, whatever Time.timeScale is.
			this._nextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
			// The indices are turned back into server values: room type is table index + 2 and max
			// players is player index + 2, while the speed index is sent as is.
			LMMonoSingleton<LobbyManager>.GetInstance().QuickSeat(this._gameId, UIQuickSeatPage.sTableLimitIndex + 2, UIQuickSeatPage.sPlayerLimitIndex + 2, UIQuickSeatPage.sSpeedLimitIndex);
		}

		private void OnCloseClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
			MLPanelMgr.Close(MLPanelMgr.Game42QuickSeat);
		}

		private void OnDestroy()
		{
			// The listener is removed only when an instance is returned without creating one.
			if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
			{
				LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(19, new GlobalEventNotify.GlobalDelegate(this.OnQuickSeatInfo));
			}
		}

		private void Update()
		{
			// Fires once per search: the time is reset to -1 before the buttons are enabled, so
			// later frames skip this block.
			if (this._nextShowSearchButtonTime > 0f && Time.realtimeSinceStartup > this._nextShowSearchButtonTime)
			{
				this._nextShowSearchButtonTime = -1f;
				this.m_SearchBtnH.enabled = true;
				this.m_SearchBtnV.enabled = true;
			}
		}
	}
}
