using System.IO;

/// <summary>
/// Built-in level data (Data/Levels/&lt;levelfile&gt;.json, shipped with the game), used when no level
/// file exists on the device.
/// </summary>
public static class Default
{
    /// <summary>
    /// The level's JSON array of spawn events; empty when the game ships no such level.
    /// </summary>
    public static string getJSONLevel(string levelName)
    {
        Stream stream = typeof(Default).Assembly.GetManifestResourceStream(levelName + ".json");
        if (stream == null) return string.Empty;

        using (var reader = new StreamReader(stream))
        {
            return reader.ReadToEnd();
        }
    }
}
