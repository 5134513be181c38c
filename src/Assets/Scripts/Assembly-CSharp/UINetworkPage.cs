/*
 * Acts as a timeout guard: Start stamps the current time, and each frame Update checks whether
 * more than three seconds have passed. When they have, it logs an error and returns to login with
 * the timeout code. OnLoginConfig restamps the time, which restarts the window.
 */
using UnityEngine;

public class UINetworkPage : MonoBehaviour
{
    private float time;
    private void OnDisable()
    {
    }
    private void OnTimeOut()
    {
        if (Time.time - this.time > 3f)
        {
            Debug.LogError("abc");
            LNTools.ExitToLogin(LNTools.TimeOutErrorCode);
        }
    }
    public void ReLoginToInstance()
    {
    }
    public void OnReconnect()
    {
    }
    private void OnLoginFinish()
    {
    }
    private void OnLoginConfig()
    {
        this.time = Time.time;
    }
    private void Update()
    {
        if (Time.time - this.time > 3f)
        {
            Debug.LogError("abc");
            LNTools.ExitToLogin(LNTools.TimeOutErrorCode);
        }
    }
    private void OnEnable()
    {
    }
    private void Start()
    {
        this.time = Time.time;
    }
    private void OnDestroy()
    {
    }
    private void OnSendMsgGrapic()
    {
    }
    private void OnHandleDestroy()
    {
    }
}
