using UnityEngine;

namespace Game21
{
    /// <summary>
    /// 占位: 心跳读取的成员, 引入该游戏时删除
    /// </summary>
     class UIGame21Root : MonoBehaviour
    {
        private static UIGame21Root mInstance;

        public int NetLogicSeq { get; set; }

        public static UIGame21Root Instance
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
