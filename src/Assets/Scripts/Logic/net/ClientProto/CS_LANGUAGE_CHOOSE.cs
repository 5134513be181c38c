/*
 * Flat language choice: a command number and a language string, with no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_LANGUAGE_CHOOSE
    {
        public int cmd;
        public string language;
    }
}
