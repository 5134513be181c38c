/*
 * Fills one row of the result list with a head icon, a fitted nickname, a signed win or loss
 * amount, a win marker and face-up cards. Child objects are found by name on each call. Any
 * exception is logged and hides the row.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    internal class UIGame42ResultPageItem : MonoBehaviour
    {
     

        internal void ActionShow()
        {
            this.gameObject.SetActive(true);
        }
        internal void ActionHide()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// A positive amount gets a "+" prefix and turns on img_win, while zero or less hides the
        /// marker. Only the first min(cards, card views) views get values; for example, 2 cards and
        /// 3 views hide the third view.
        /// </summary>
        internal void Init(int headIconIdx,string nickName, int[] cards, long winLoseJetton, Color winLoseCol)
        {
            try
            {
                transform.Find("head").GetComponent<Image>().sprite = HeadIconUtil.GetHeadIcon(headIconIdx);
                UITools.SetTextFit(transform.Find("txt_name").GetComponent<Text>(), nickName);
                UITools.SetNumberText(transform.Find("txt_winlose").GetComponent<Text>(), winLoseJetton, true).color = winLoseCol;

                if (winLoseJetton > 0)
                {
                    transform.Find("txt_winlose").GetComponent<Text>().text = "+" + transform.Find("txt_winlose").GetComponent<Text>().text;
                }
                transform.Find("img_win").gameObject.SetActive(winLoseJetton > 0);

                var childs = transform.Find("card").GetComponentsInChildren<UIGame42Card>();
                int curChildCount = Mathf.Min(cards.Length, childs.Length);
                for (int i = 0; i < curChildCount; i++)
                {
                    childs[i].SetValue(cards[i]);
                    childs[i].ShowFront();
                    childs[i].Show();
                }
                for (int i = curChildCount; i < childs.Length; i++)
                {
                    childs[i].Hide();
                }
            }
            catch (Exception e)
            {
                // A missing child or component throws inside the try, so the row is hidden rather
                // than left half filled.
                Debug.LogError("e::" + e.Message);
                ActionHide();
            }
        }


      
    }
}
