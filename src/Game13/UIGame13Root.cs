/*
 * Runs the dice room's table. The record button opens the record page, and when Open(true) returns
 * true it sends an empty request under subcommand 13. The reply is parsed from privatedata JSON,
 * its logicSeq is stored and the grids are filled. The back button leaves the room through the
 * lobby.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// 骰宝 (游戏 13) 的房间: 路单键打开路单页并向服务器要路单 (子命令 13), 应答填入格子; 关闭回到桌面; 返回键离开房间
    /// </summary>
    public class UIGame13Root : GameRoot<UIGame13Root>
    {
        public const string GameId = "13";
        private const int SUBS_QUERY_RECORD = 13;

        /// <summary>
        /// 桌面上的资料页
        /// </summary>
        public enum enDataPageType
        {
            Record,
            CloseAll,
        }

        [SerializeField]
        private Button mRecordButton;

        [SerializeField]
        private UIGame13DataRecord mDataRecord;

        [SerializeField]
        private Button mBackButton;

        private void Start()
        {
            mDataRecord.Init();
            mDataRecord.Close();
            mRecordButton.onClick.AddListener(OnRecordClick);
            mBackButton.onClick.AddListener(OnBackClick);
            // The reply listener is removed in OnDestroy with the same game id, subcommand and
            // method, so it does not outlive this room.
            WsNetMgr.RegisterLogicTypeResponseListener(GameId, SUBS_QUERY_RECORD, OnRecord);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, SUBS_QUERY_RECORD, OnRecord);
        }

        /// <summary>
        /// 打开一个资料页; CloseAll 全部关掉
        /// </summary>
        public void ShowDataPage(enDataPageType type)
        {
            switch (type)
            {
                case enDataPageType.Record:
                    // The request goes out only when Open reports true, so a false result sends
                    // nothing.
                    if (mDataRecord.Open(true))
                    {
                        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, SUBS_QUERY_RECORD, "{}");
                    }
                    break;
                // CloseAll, or any other value, closes the record page.
                default:
                    mDataRecord.Close();
                    break;
            }
        }

        private void OnRecordClick()
        {
            ShowDataPage(enDataPageType.Record);
        }

        private void OnRecord(ShadowInfo info)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RecordData data = JsonUtility.FromJson<RecordData>(msg.body.privatedata);
            // LogicSeq is taken from each reply before the grids are filled.
            LogicSeq = data.logicSeq;
            mDataRecord.ShowRecord(data);
        }

        private void OnBackClick()
        {
            LobbyManager.GetInstance().LeaveNumberGame(GameId);
        }
    }
}
