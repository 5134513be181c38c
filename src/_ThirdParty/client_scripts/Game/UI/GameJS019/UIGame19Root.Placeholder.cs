using UnityEngine;

namespace Game19
{
    /// <summary>
    /// 占位: 心跳读取的成员, 引入该游戏时删除
    /// </summary>
    internal sealed class UIGame19Root : MonoBehaviour
    {
        private static UIGame19Root mInstance;

        public int LogicSeq { get; set; }

        public static UIGame19Root Instance
        {
            get { return mInstance; }
        }

        private void Awake()
        {
            mInstance = this;
        }

        private void OnDestroy()
        {
            if (mInstance == this)
            {
                mInstance = null;
            }
        }
    }
}
