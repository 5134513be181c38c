/// <summary>
/// Handles a click on a bank record row. It reads the text of the sibling "time" object, keeps only
/// the part before the first space, plays a click sound, and asks LobbyManager for that record's
/// detail, using 67 or 88 depending on the record source. Call SetRecordSource or
/// AssignRecordSource before clicks happen.
/// </summary>
internal sealed class UIBankRecordPageWlClick : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler{
	internal enum RecordSource
	{
		Lobby,
		NumberGame
	}

	/// <summary>
	/// Left unset, this is Lobby, because Lobby is the enum's first value (0).
	/// </summary>
	private UIBankRecordPageWlClick.RecordSource recordSource;

	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (eventData.pointerEnter != null)
		{
			// If the parent has no child named "time", Find returns null and this line throws.
			string timeText = base.gameObject.transform.parent.Find("time").GetComponent<UnityEngine.UI.Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
			// For "a b", the result is "a". Text with no space is kept whole.
			timeText = timeText.Split(new char[]
			{
				' '
			})[0];
			switch (this.recordSource)
			{
			case UIBankRecordPageWlClick.RecordSource.Lobby:
				LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDetail(67, timeText, 1);
				break;
			case UIBankRecordPageWlClick.RecordSource.NumberGame:
				UnityEngine.Debug.Log("cur is number game 。。。。 ");
				LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDetail(88, timeText, 1);
				break;
			}
		}
	}

	public void HandlePointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		bool flag = eventData.pointerEnter != null;
		if (flag)
		{
			string timeText = base.gameObject.transform.parent.Find("time").GetComponent<UnityEngine.UI.Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
			timeText = timeText.Split(new char[]
			{
				' '
			})[0];
			// Matches the switch in OnPointerClick: any other source sends no query.
			bool flag2 = this.recordSource == UIBankRecordPageWlClick.RecordSource.Lobby;
			if (flag2)
			{
				LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDetail(67, timeText, 1);
			}
			else
			{
				bool flag3 = this.recordSource == UIBankRecordPageWlClick.RecordSource.NumberGame;
				if (flag3)
				{
					UnityEngine.Debug.Log("cur is number game 。。。。 ");
					LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDetail(88, timeText, 1);
				}
			}
		}
	}

	/// <summary>
	/// Has the same effect as AssignRecordSource.
	/// </summary>
	internal void SetRecordSource(UIBankRecordPageWlClick.RecordSource source)
	{
		this.recordSource = source;
	}

	internal void AssignRecordSource(UIBankRecordPageWlClick.RecordSource source)
	{
		this.recordSource = source;
	}
}
