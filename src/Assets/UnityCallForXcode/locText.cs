/*
 * Fills the Text on this GameObject with a localized string, looked up on enable, on start and
 * again after every setter.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UGUILocText : MonoBehaviour {

  public int locID = 0;
  public LocManager.Locs locType;

  //-----
	void OnEnable () {
    InitText();
  }

	void Start () {
    InitText();
  }

  public void reset( int id ) {
    locID = id;
    InitText();
  }

  public void reset( LocManager.Locs id ) {
    locID = (int)id;
    InitText();
  }

  public void SetLocID( int id ) {
    locID = id;
    InitText();
  }

  public void SetLocType( LocManager.Locs id ) {
    locID = (int)id;
    InitText();
  }

  public void RefreshText() {
    InitText();
  }

  // ID指定が設定されてない場合はInspector側で指定が必要
  public void InitText() {
    string message = string.Empty;

    // A locID of 0 or below counts as unset, so the Inspector's locType decides; otherwise, for
    // example, locID 5 is cast to Locs value 5.
    if (locID > 0) {
      message = LocManager.GetInstance().GetString((LocManager.Locs)locID);
    }
    else {
      message = LocManager.GetInstance().GetString(locType);
    }

    // A null or empty result blanks the Text; otherwise each <br> marker becomes a newline.
    if (message != null && message.Length > 0)
      gameObject.GetComponent<Text>().text = message.Replace("<br>", "\n");
    else
      gameObject.GetComponent<Text>().text = string.Empty;
  }
}
