/*
 * Shows an image downloaded from a URL in a closable panel: MShowURLAds records two deadlines and
 * starts a coroutine that assigns the fetched texture and hides the loading circle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIUrlAds : MonoBehaviour
{
    [SerializeField]
    private RawImage mShowImg;

    [SerializeField]
    private Button mCloseBtn;

    [SerializeField]
    private Button mCloseMask;

    [SerializeField]
    private GameObject mCircle;

    private float mClosePageTime;
    private float mCanCloseTime;  

    private void Start()
    {
        mCloseBtn.onClick.AddListener(OnCloseClick);
        mCloseMask.onClick.AddListener(OnCloseClick);
    }

    public void MShowURLAds(string urlStr)
    {
        // Real-time deadlines ignore Time.timeScale; called at 10.0 they become 13.0 and 12.0.
        mClosePageTime = Time.realtimeSinceStartup + 3.0f;
        mCanCloseTime = Time.realtimeSinceStartup + 2.0f;
        StartCoroutine(GetWWW(urlStr));
    }

    private void Update()
    {
    }

    private IEnumerator GetWWW(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        mShowImg.texture = www.texture;
        mCircle.gameObject.SetActive(false);
    }

    private void OnCloseClick()
    {
        MLPanelMgr.Close(MLPanelMgr.UrlAds);
    }
}
