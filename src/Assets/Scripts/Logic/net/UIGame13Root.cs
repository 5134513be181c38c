using UnityEngine;

namespace Game13
{
    /// <summary>
    /// 房间根节点: 心跳读取它的逻辑序号
    /// </summary>
    public class UIGame13Root : MonoBehaviour
    {
        private static UIGame13Root mInstance;

        public int LogicSeq { get; set; }

        public static UIGame13Root GetInstance()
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
