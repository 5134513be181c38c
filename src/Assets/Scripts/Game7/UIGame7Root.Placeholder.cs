using UnityEngine;

namespace Game7
{
    /// <summary>
    /// 占位: 心跳和广播条读取的成员, 引入该游戏时删除
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        private static UIGame7Root mInstance;

        public int LogicSeq { get; set; }

        public enTableType CurTableType = enTableType.T50;

        public static UIGame7Root Instance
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
