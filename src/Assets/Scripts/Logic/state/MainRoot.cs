/*
 * A state machine holding one instance of each state, keyed by class name. Init must run before
 * ChangeCtrl, or every lookup fails and is only logged. ChangeCtrl calls Exit on the old state and
 * then Enter on the new one. Update forwards the per-frame tick to the current state only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏状态机: CStateDownload -> CStateLogin -> CStateHome <-> CStateGame
/// </summary>
public static class MainRoot
{
    private static Dictionary<string, CStateBase> mStates = new Dictionary<string, CStateBase>();
    private static CStateBase mCurState;

    public static void Init()
    {
        mStates.Clear();
        AddState(new CStateDownload());
        AddState(new CStateLogin());
        AddState(new CStateHome());
        AddState(new CStateGame());
        mCurState = null;
    }

    private static void AddState(CStateBase state)
    {
        mStates[state.GetName()] = state;
    }

    public static void Update()
    {
        if (mCurState != null)
        {
            mCurState.Update();
        }
    }

    public static string GetCurGameState()
    {
        return mCurState != null ? mCurState.GetName() : string.Empty;
    }

    /// <summary>
    /// 切换状态; bForce 为 true 时同一状态也重新进入
    /// </summary>
    public static void ChangeCtrl(string stateName, bool bForce)
    {
        CStateBase next;
        if (!mStates.TryGetValue(stateName, out next))
        {
            Debug.LogError("ChangeCtrl unknown state: " + stateName);
            return;
        }
        // Without bForce, asking for the current state does nothing, so its Enter is not rerun.
        if (next == mCurState && !bForce)
        {
            return;
        }
        Debug.Log("ChangeCtrl " + GetCurGameState() + " -> " + stateName);
        if (mCurState != null)
        {
            mCurState.Exit();
        }
        // Set before Enter, so a state that changes state inside Enter works. Example: with no
        // manifest_url, CStateDownload.Enter calls ChangeCtrl("CStateLogin"), which exits Download
        // and enters Login before this call returns.
        mCurState = next;
        mCurState.Enter();
    }
}
