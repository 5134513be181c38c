// Stands in for Firebase Cloud Messaging (Firebase.Messaging): topics are recorded, a local token is handed out, the host delivers messages.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static List<string> Topics = new List<string>();
        static string token;

        /// <summary>Records the topic; the first call raises TokenReceived once with a locally made token.</summary>
        public static void Subscribe(string topic)
        {
            Topics.Add(topic);
            if (token != null) return;
            token = Guid.NewGuid().ToString();
            TokenReceived?.Invoke(null, new TokenReceivedEventArgs(token));
        }

        /// <summary>Stand-in only: the host delivers a notification; MessageReceived is raised on the calling thread.</summary>
        public static void Deliver(string from, string title, string body)
        {
            var message = new FirebaseMessage { From = from, Notification = new FirebaseNotification { Title = title, Body = body } };
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
        }

        /// <summary>Stand-in only: forgets topics, token and handlers (for hosts that start the program again in one process).</summary>
        public static void Reset()
        {
            Topics.Clear();
            token = null;
            TokenReceived = null;
            MessageReceived = null;
        }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; private set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; private set; }
    }

    public class FirebaseMessage
    {
        public string From { get; set; }
        public FirebaseNotification Notification { get; set; }
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }
}
