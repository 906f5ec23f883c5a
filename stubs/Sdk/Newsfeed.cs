// Stand-in for the company's newsfeed server: it serves the messages that have been posted to it.
using System.Collections.Generic;

namespace ElmeMex.Newsfeed
{
    public class NewsfeedMessage
    {
        public string id;
        public string text;
        public bool urgent;
    }

    public static class NewsfeedServer
    {
        public static List<NewsfeedMessage> messages = new List<NewsfeedMessage>();

        public static void Post(string id, string text, bool urgent)
        {
            messages.Add(new NewsfeedMessage { id = id, text = text, urgent = urgent });
        }

        public static List<NewsfeedMessage> Fetch()
        {
            return new List<NewsfeedMessage>(messages);
        }
    }
}
