/*
 * Fills both battery images with the device's battery level, re-reading it at most once a minute
 * while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
/// <summary>
/// Отображает степень заряда батареи.
/// </summary>
public class UIGame42ForUIBattery : MonoBehaviour
{
    [SerializeField] private Image m_ImgPowerH;

    [SerializeField] private Image m_ImgPowerV;

    private float _nextRefreshTime = -1;

    #region MonoBehaviour overrides

    private void OnEnable()
    {
        // Makes the next frame's Update refresh at once after enabling.
        _nextRefreshTime = Time.time;
    }

    private void Update()
    {
        if (_nextRefreshTime < Time.time) {
            // The value ranges from 0 to 1, or is -1 when it is unknown; fillAmount clamps, so -1
            // shows as empty.
            var batteryLevel = SystemInfo.batteryLevel;
            if (m_ImgPowerH != null) {
                m_ImgPowerH.fillAmount = batteryLevel;
            }

            if (m_ImgPowerV != null) {
                m_ImgPowerV.fillAmount = batteryLevel;
            }

            _nextRefreshTime = Time.time + 60;
        }
    }
    #endregion
}
}
