/*
 * Singleton holding the Gaple sound and language tables, which GameRes loads in Init. Sound paths
 * are looked up by the SoundIndex position in the sound list. Text is looked up by matching a
 * LangKey against each row's id and returning the column for the current LocManager locale. Init
 * must run before any lookup; otherwise the lists stay empty, so text lookups return null and
 * sound lookups return "xx".
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Valravik
{
    public class Game42LocManager : LMMonoSingleton<Game42LocManager>
    {
        internal void Clear()
        {
        }

        /// <summary>
        /// Each table is loaded into GameRes first and then read back as an array, replacing the
        /// lists built at field initialization.
        /// </summary>
        internal void Init()
        {
            LMMonoSingleton<GameRes>.GetInstance().LoadObjectData<LMGame.Sound_Gaple, LMGame.Sound_GapleItem>("GapleSound");
            this.mSoundInfo = LMMonoSingleton<GameRes>.GetInstance().GetDataArray<LMGame.Sound_GapleItem>();
            LMMonoSingleton<GameRes>.GetInstance().LoadObjectData<LMGame.Language_Gaple, LMGame.Language_GapleItem>("Language_gaple");
            this.mLanguageInfo = LMMonoSingleton<GameRes>.GetInstance().GetDataArray<LMGame.Language_GapleItem>();
        }
        /// <summary>
        /// SoundIndex is used as a list position, not an id. A value at or past the list count
        /// returns the literal "xx".
        /// </summary>
        internal string GetSoundPath(SoundIndex index)
        {
            if ((int)index < mSoundInfo.Count)
            {
                return mSoundInfo[(int)index].mSoundName;
            }
            return "xx";
        }

        /// <summary>
        /// Finds the first row whose id equals the key, using a linear scan. It returns null when
        /// the table is empty, no row matches, or the current locale is not EN, TH or IN.
        /// </summary>
        public string GetValue(DNConstValues.LangKey type)
        {
            LocaleType mCurLocale = LMMonoSingleton<LocManager>.GetInstance().GetLocalType();
            if ((mLanguageInfo == null) || (mLanguageInfo.Count == 0))
            {
                return null;
            }
            int index = this.mLanguageInfo.FindIndex((LMGame.Language_GapleItem value) => value.mID == (int)type);
            if (index != -1)
            {
                switch (mCurLocale)
                {
                    case LocaleType.KEY_EN:
                        return this.mLanguageInfo[index].enValue;
                    case LocaleType.KEY_TH:
                        return this.mLanguageInfo[index].thValue;
                    case LocaleType.KEY_IN:
                        return this.mLanguageInfo[index].inValue;
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup and null cases as GetValue.
        /// </summary>
        public string GetStringByID(DNConstValues.LangKey key)
        {
            LocaleType mCurLocale = LMMonoSingleton<LocManager>.GetInstance().GetLocalType();
            if ((mLanguageInfo == null) || (mLanguageInfo.Count == 0))
            {
                return null;
            }
            int index = this.mLanguageInfo.FindIndex((LMGame.Language_GapleItem value) => value.mID == (int)key);
            if (index != -1)
            {
                switch (mCurLocale)
                {
                    case LocaleType.KEY_EN:
                        return this.mLanguageInfo[index].enValue;
                    case LocaleType.KEY_TH:
                        return this.mLanguageInfo[index].thValue;
                    case LocaleType.KEY_IN:
                        return this.mLanguageInfo[index].inValue;
                }
            }
            return null;
        }

        List<LMGame.Sound_GapleItem> mSoundInfo = new List<LMGame.Sound_GapleItem>();
        List<LMGame.Language_GapleItem> mLanguageInfo = new List<LMGame.Language_GapleItem>();
    }
}
