/*
 * Keeps one chip pile on the 3D table as an amount with a number label. Every change (clearing,
 * adding, a fly-in or a fly-away) ends in SetMoney, which stores the amount, asks the controller
 * from Init to split it into heaps, keeps only the heap count, and shows the formatted amount,
 * hiding the label when the amount is not positive. Init must run first, because SetMoney uses
 * that controller. The onArrive callbacks are called at once, before the method returns.
 */
using System;
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 桌上的一堆筹码 (座位前, 下注处, 彩池), 数目写在堆上
    /// </summary>
    internal sealed class Point3DChips : MonoBehaviour
    {
        [SerializeField]
        TextMesh m_CountText;

        Point3DController _controller;
        long _money;
        int _heapCount;

        internal void Init(Point3DController target)
        {
            _controller = target;
        }

        /// <summary>
        /// 不用的座位
        /// </summary>
        internal void IAmBen()
        {
            gameObject.SetActive(false);
        }

        internal void ClearChips()
        {
            SetMoney(0);
        }

        internal void ClearChipsWithGMsg()
        {
            SetMoney(0);
        }

        internal void Reset()
        {
            SetMoney(0);
        }

        internal void AddChips(enChipAct act, long money)
        {
            SetMoney(_money + money);
        }

        /// <summary>
        /// Heap count from the last SetMoney, capped at maxHeap: 5 heaps with maxHeap 3 gives 3.
        /// </summary>
        internal int GetCurrectHeapCount(int maxHeap)
        {
            return Mathf.Min(_heapCount, maxHeap);
        }

        /// <summary>
        /// 筹码飞到这里: 显示这个数目
        /// </summary>
        internal void ChipsFly2Anther(long money)
        {
            SetMoney(money);
        }

        internal void ShowChip(long money, bool showChips, int heapCount, Action<bool> onArrive)
        {
            SetMoney(showChips ? money : 0);
            if (onArrive != null)
            {
                onArrive(true);
            }
        }

        /// <summary>
        /// 这堆筹码飞走
        /// </summary>
        internal void ShowMultiCoin(bool isFromReconnect, int heapCount, Action<bool> onArrive)
        {
            // onArrive gets false when the pile held nothing above zero, and true otherwise.
            bool had = _money > 0;
            SetMoney(0);
            if (onArrive != null)
            {
                onArrive(had);
            }
        }

        void SetMoney(long money)
        {
            _money = money;
            long[] heapMoney;
            Mesh[][] heapMeshes;
            _controller.CalcChipsHeap(money, out heapMoney, out heapMeshes);
            _heapCount = heapMeshes.Length;
            m_CountText.gameObject.SetActive(money > 0);
            m_CountText.text = money > 0 ? MoneyUtil.FormatMoney(money) : string.Empty;
        }
    }
}
