/*
 * Shows the local clock as HH:mm in the attached Text, rewriting it only once each minute boundary
 * passes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Valravik
{
	[RequireComponent(typeof(Text))]
	public class UIGame42ForUITime : MonoBehaviour
	{
		private Text m_Text;
		private float _preDateMinTime = -1;


		private void Awake()
		{
			m_Text = GetComponent<Text>();
		}

		void Update()
		{
		    if (_preDateMinTime < Time.time)
		    {
		         // Schedules the next check for the coming minute; at :45, for example, that is 15
		         // s later.
		         _preDateMinTime = 60 - DateTime.Now.Second + Time.time;
		         m_Text.text = DateTime.Now.ToString("HH:mm");
		     };

		}


		 private void OnEnable()
		 {
		     _preDateMinTime = Time.time;
		 }
	}
}
