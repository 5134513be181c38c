/*
 * Declares the contract each language-specific manager fills in: set itself up in Init, then
 * answer text lookups by category and message, plus the game name and item sound names.
 */
using UGF;
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

// 基本的には多言語対応をもつ文字列を区別するのに用いるEnum値を用いるためのクラス
// 
// 実際に扱う言語に応じ抽象クラスであるLocManagerBaseを継承し拡張する必要があります。
internal abstract class LocManagerBase {

  // 言語のセットアップ
  internal abstract void Init();

  // 多言語対応のテキストは、LocManager.GetText関数から取得すること。

  internal abstract String GetText(int cat, LocManager.Msg msg);

  internal abstract Mst_game_text.GameName GetGameName();

  internal abstract String GetSoundName(int itemMstId);

  ~LocManagerBase() {
  }
      
}
