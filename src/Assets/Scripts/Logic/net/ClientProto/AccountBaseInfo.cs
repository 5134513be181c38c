/*
 * Serializable account record of id, name, icon, long coin balance and token strings; the login
 * reply carries it in its data field.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string name;
        public string icon;
        public long coin;
        public string token;
    }
}
