// Stand-in for the online time service the map asks for the date, https://time.example/now, reached through WWW.
// It answers the current local time as "yyyy-MM-ddTHH:mm:ss", which DateTime.TryParse reads.
// A test may set TimeServer.fixedNow to answer that time instead (default(DateTime) means the clock).
using System;
using System.Globalization;
using UnityEngine;

public static class TimeServer
{
    public const string Host = "time.example";

    public static DateTime fixedNow;

    public static void Register()
    {
        WWW.hosts[Host] = Answer;
    }

    static string Answer(string url, WWWForm form)
    {
        Uri uri = new Uri(url);
        if (uri.AbsolutePath != "/now")
        {
            return null;
        }
        DateTime now = DateTime.Now;
        if (fixedNow != default(DateTime))
        {
            now = fixedNow;
        }
        return now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }
}
