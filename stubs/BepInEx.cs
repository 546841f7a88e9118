// Small working replacement for BepInEx: plug-in attribute, base class, paths and settings file.
using System;
using System.Collections.Generic;
using System.IO;

namespace BepInEx
{
public class BepInPlugin : Attribute { public BepInPlugin(string guid, string name, string version) { } }
public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
public static class Paths { public static string ConfigPath { get; set; } = Path.GetFullPath("BepInEx/config"); }
}

namespace BepInEx.Configuration
{
/// <summary>
/// Value is a plain field here, so setting it saves nothing; in BepInEx it is a property whose
/// setter raises SettingChanged and, by default, saves the file.
/// </summary>
public class ConfigEntry<T> { public T Value; }

public class ConfigFile
{
    readonly string path;
    readonly Dictionary<string, string> read = new Dictionary<string, string>();
    readonly List<string> lines = new List<string>();
    string lastSection;

    public ConfigFile(string configPath, bool saveOnInit)
    {
        path = configPath.Replace('\\', '/');
        if (!File.Exists(path))
        {
            if (saveOnInit) Save();
            return;
        }
        string section = "";
        foreach (string line in File.ReadAllLines(path))
        {
            string[] pair = line.Split(new[] { '=' }, 2);
            if (line.StartsWith("[")) section = line.Trim('[', ']', ' ');
            else if (pair.Length == 2) read[section + "/" + pair[0].Trim()] = pair[1].Trim();
        }
    }

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
    {
        var entry = new ConfigEntry<T> { Value = read.TryGetValue(section + "/" + key, out string text) ? (T)Convert.ChangeType(text, typeof(T)) : defaultValue };
        if (section != lastSection) lines.Add("[" + (lastSection = section) + "]");
        lines.AddRange(new[] { "## " + description, key + " = " + entry.Value.ToString().ToLowerInvariant(), "" });
        Save();
        return entry;
    }

    void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, lines);
    }
}
}
