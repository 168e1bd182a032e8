/// <summary>
/// Built-in level data, used when no level file exists on the device.
/// </summary>
public static class Default
{
    public static string getJSONLevel(string levelName)
    {
        return string.Empty;
    }
}
