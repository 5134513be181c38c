/*
 * Adds English texts for the LocalKeyStringGame6 keys to LocManager, with a lookup that does not
 * depend on the selected language.
 */
using System.Collections.Generic;

public partial class LocManager
{
    /// <summary>
    /// One English string per key. Several keys share the same text, e.g. the lobby and history
    /// entries for 5K, so editing one does not change the other. Braced tokens such as {CASH} and
    /// {CHIPS} are left for the caller to replace. Entries ending in ": " expect a value appended
    /// after them.
    /// </summary>
    private static readonly Dictionary<LocalKeyStringGame6, string> mGame6English = new Dictionary<LocalKeyStringGame6, string>
    {
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_ID, "ID" },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_NAME, "Name" },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_ROYAL, "Royal" },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_5K, "5K" },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_STR, "STR" },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_4K, "4K" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_MROYAL, "mROYAL" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_MROYALF, "mROYALf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_ROYAL, "ROYAL" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_ROYALF, "ROYALf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_5K, "5K" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_5Kf, "5Kf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_mSTR, "mSTR" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_mSTRF, "mSTRf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_STR, "STR" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_STRf, "STRf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_m4K, "m4K" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_m4Kf, "m4Kf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_4K, "4K" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_4Kf, "4Kf" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_FUL, "FUL" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORY_24, "Two Pair" },
        { LocalKeyStringGame6.KEY_GAME6_ENTER_LOBBY, "Welcome to Seven Poker, pick a machine." },
        { LocalKeyStringGame6.KEY_GAME6_LOBBY_BOX_TITLE, "Seven Poker" },
        { LocalKeyStringGame6.KEY_GAME6_BUTTON_BET, "BET" },
        { LocalKeyStringGame6.KEY_GAME6_BUTTON_SAVE, "SAVE" },
        { LocalKeyStringGame6.KEY_GAME6_INFO_NOCHIPS, "Not enough credit, please coin in." },
        { LocalKeyStringGame6.KEY_GAME6_INFO_SCALE, "Cash/Chips: {CASH}/{CHIPS} in this room" },
        { LocalKeyStringGame6.KEY_GAME6_INFO_ROOM, "Machine" },
        { LocalKeyStringGame6.KEY_GAME6_INFO_PALYING, "Someone is playing this machine, you are watching." },
        { LocalKeyStringGame6.KEY_GAME6_REVERT_OVER, "The game has been restored." },
        { LocalKeyStringGame6.KEY_GAME6_TEXT_FUL, "FUL" },
        { LocalKeyStringGame6.KEY_GAME6_TEXT_CRDIT, "CREDIT" },
        { LocalKeyStringGame6.KEY_GAME6_TEXT_BET, "BET" },
        { LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_TIPE, "Type: " },
        { LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_BET, "Bet: " },
        { LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_SCORE, "Score: " },
        { LocalKeyStringGame6.KEY_GAME6_HISTORYPAGE_DATE, "Date: " },
    };

    /// <summary>
    /// This overload is picked by the key's enum type, alongside the LocKey, Locs and BaseLocType
    /// lookups in LocManager.
    /// </summary>
    public string GetString(LocalKeyStringGame6 key)
    {
        string text;
        // mLocalType is not consulted, so a language change leaves these texts in English.
        if (mGame6English.TryGetValue(key, out text))
        {
            return text;
        }
        // A key with no entry returns its enum name, so a missing text shows up as the identifier
        // rather than an empty label.
        return key.ToString();
    }
}
