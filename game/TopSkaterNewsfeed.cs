using System.Collections.Generic;
using ElmeMex.Newsfeed;
using UnityEngine;

/// <summary>
/// The game's side of the company newsfeed: the messages come from the newsfeed server, and the
/// ids of those already read are kept in the player's prefs.
/// </summary>
public class TopSkaterNewsfeed
{
    private const string ReadKey = "newsfeedRead";

    public static TopSkaterNewsfeed Instance { get; } = new TopSkaterNewsfeed();

    public bool AreThereShowableUrgents()
    {
        return GetUnread(true).Count > 0;
    }

    public void ShowUrgentBoard()
    {
        Show(GetUnread(true));
    }

    public int GetUnreadMessagesCount()
    {
        return GetUnread(false).Count;
    }

    public void ShowBoard()
    {
        Show(NewsfeedServer.Fetch());
    }

    private List<NewsfeedMessage> GetUnread(bool _urgentOnly)
    {
        string read = "," + EncryptedPlayerPrefs.GetString(ReadKey, string.Empty) + ",";
        return NewsfeedServer.Fetch().FindAll(m => (m.urgent || !_urgentOnly) && !read.Contains("," + m.id + ","));
    }

    private void Show(List<NewsfeedMessage> _messages)
    {
        string read = EncryptedPlayerPrefs.GetString(ReadKey, string.Empty);
        foreach (NewsfeedMessage message in _messages)
        {
            Debug.Log("Newsfeed: " + message.text);
            if (!("," + read + ",").Contains("," + message.id + ","))
            {
                read += (read.Length > 0 ? "," : string.Empty) + message.id;
            }
        }
        EncryptedPlayerPrefs.SetString(ReadKey, read);
    }
}
