/*
 * Localizes the Text on the same GameObject through Game42LocManager. A positive locID is used as
 * the key; otherwise the locType field is used. The text refreshes on enable, on global event 5
 * and whenever SetLocID is called. Markup tokens in the table text are turned into a newline, a
 * comma or four spaces before display.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Valravik
{
    public class UGUIGame42LocText : MonoBehaviour
    {
        public int locID;
        public DNConstValues.LangKey locType;

        void Awake()
        {
            // Init runs only when this component is the one that creates the manager; an instance
            // that already exists is assumed to be initialized.
            if (LMMonoSingleton<Game42LocManager>.GetInstanceWithoutCreate() == null)
                LMMonoSingleton<Game42LocManager>.GetInstance().Init();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(5, OnLocalChange);
        }

        void OnEnable()
        {
            ChangeStr();
        }

        void OnDestroy()
        {
            // Uses GetInstanceWithoutCreate so that teardown removes the listener only from an
            // existing notifier and never creates one.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(5, OnLocalChange);
        }

        private void OnLocalChange(int key, object content)
        {
            ChangeStr();
        }
        public void SetLocID(DNConstValues.LangKey id)
        {
            locID = (int)id;
            ChangeStr();
        }
        public void SetLocID(int id)
        {
            locID = id;
            ChangeStr();
        }

        public void ChangeStr()
        {
            string txt = string.Empty;

            // locID takes priority whenever it is above zero; zero or negative values fall back to
            // locType.
            if (locID > 0)
                txt = LMMonoSingleton<Game42LocManager>.GetInstance().GetStringByID((DNConstValues.LangKey)locID);
            else
                txt = LMMonoSingleton<Game42LocManager>.GetInstance().GetValue(locType);

            // A null or empty lookup result clears the Text instead of leaving stale text.
            if (txt != null && txt.Length > 0)
            {
                txt = txt.Replace("<br>", "\n");
                txt = txt.Replace("{CM}", ",");
                txt = txt.Replace("<t>", "    ");

                if (GetComponent<Text>() != null)
                    GetComponent<Text>().text = txt;
                else
                    Debug.Log("-------------loc error---------" + gameObject.name);
            }
            else
                GetComponent<Text>().text = string.Empty;
        }

        void OnChange()
        {
            ChangeStr();
        }
    }
}
