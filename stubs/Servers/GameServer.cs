// Stand-in for the game's save server, https://gameserver.example/DefenderHeroes/SaveDataUser.php, reached through WWW.
// "?GetUserData&userID=X" answers the JSON stored for X, or "0" when there is none; a form with the field
// CreateUserData stores its DataJson under its userID and answers "1". The data is kept in gameserver.json in the
// PlayerPrefs folder (DH_DATA_DIR, default the working folder), so it survives restarts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class GameServer
{
    public const string Host = "gameserver.example";
    const string Page = "/DefenderHeroes/SaveDataUser.php";

    public static void Register()
    {
        WWW.hosts[Host] = Answer;
    }

    static string Answer(string url, WWWForm form)
    {
        Uri uri = new Uri(url);
        if (uri.AbsolutePath != Page)
        {
            return null;
        }

        if (form != null)
        {
            if (!form.fields.ContainsKey("CreateUserData"))
            {
                return string.Empty;
            }
            string userID;
            string dataJson;
            form.fields.TryGetValue("userID", out userID);
            form.fields.TryGetValue("DataJson", out dataJson);
            if (string.IsNullOrEmpty(userID) || dataJson == null)
            {
                return "0";
            }
            Dictionary<string, string> users = Load();
            users[userID] = dataJson;
            Save(users);
            UnityEngine.Player.output.WriteLine("[gameserver] stored the data of " + userID);
            return "1";
        }

        Dictionary<string, string> query = ReadQuery(uri.Query);
        if (query.ContainsKey("GetUserData"))
        {
            string userID;
            query.TryGetValue("userID", out userID);
            string data;
            if (userID != null && Load().TryGetValue(userID, out data))
            {
                return data;
            }
            return "0";
        }
        return string.Empty;
    }

    static Dictionary<string, string> ReadQuery(string query)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        string[] parts = query.TrimStart('?').Split('&');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].Length == 0)
            {
                continue;
            }
            int eq = parts[i].IndexOf('=');
            if (eq < 0)
            {
                result[Uri.UnescapeDataString(parts[i])] = string.Empty;
            }
            else
            {
                result[Uri.UnescapeDataString(parts[i].Substring(0, eq))] = Uri.UnescapeDataString(parts[i].Substring(eq + 1));
            }
        }
        return result;
    }

    static string FilePath()
    {
        string dir = Environment.GetEnvironmentVariable("DH_DATA_DIR");
        if (string.IsNullOrEmpty(dir))
        {
            dir = Directory.GetCurrentDirectory();
        }
        return Path.Combine(dir, "gameserver.json");
    }

    static Dictionary<string, string> Load()
    {
        string path = FilePath();
        if (!File.Exists(path))
        {
            return new Dictionary<string, string>();
        }
        Dictionary<string, string> users = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        if (users == null)
        {
            users = new Dictionary<string, string>();
        }
        return users;
    }

    static void Save(Dictionary<string, string> users)
    {
        string path = FilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonSerializer.Serialize(users));
    }
}
