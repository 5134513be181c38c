using UnityEngine;

namespace Evrolia
{
    /// <summary>
    /// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
    /// </summary>
    internal sealed partial class UIGame17Root : MonoBehaviour
    {
        private static UIGame17Root mInstance;

        public int LogicSeq { get; set; }

        internal void jcn(string message)
        {
        }

        public static UIGame17Root GetInstance()
        {
            return mInstance;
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
