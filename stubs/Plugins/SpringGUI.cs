// Stands in for SpringGUI's DatePicker (a calendar drop-down that picks a day): it holds the picked day, shows it
// in its field as yyyy-MM-dd, and a day typed into that field (yyyy-MM-dd) is picked in place of a calendar click.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace SpringGUI
{
    public class DatePicker : MonoBehaviour
    {
        public const string Format = "yyyy-MM-dd";

        [SerializeField] private InputField m_DateField;

        private DateTime date = DateTime.Today;

        private void Awake()
        {
            if (m_DateField != null) m_DateField.onEndEdit.AddListener(OnDateTyped);
            Show();
        }

        public void SetDate(DateTime value)
        {
            date = value.Date;
            Show();
        }

        public DateTime GetDate()
        {
            return date;
        }

        // a day that does not parse leaves the picked day as it was
        private void OnDateTyped(string text)
        {
            DateTime typed;
            if (DateTime.TryParseExact((text ?? "").Trim(), Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out typed)) date = typed;
            Show();
        }

        private void Show()
        {
            if (m_DateField != null) m_DateField.SetTextWithoutNotify(date.ToString(Format, CultureInfo.InvariantCulture));
        }
    }
}
