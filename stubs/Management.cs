// Stand-in for WMI's System.Management, which is part of Windows, for builds on other systems.
// It holds only what DriveGuid calls, and answers the Win32_Volume query with the volumes listed
// in the text file that the environment variable WMI_WIN32_VOLUME names: one volume a line, its
// DeviceID, a tab, then its DriveLetter (empty for a volume with no letter). No variable, no volumes.
// Nothing here holds anything to release, so each Dispose does nothing.
namespace System.Management;

public class ManagementObjectSearcher : IDisposable
{
    private readonly string query;

    public ManagementObjectSearcher(string query)
    {
        this.query = query;
    }

    public ManagementObjectCollection Get()
    {
        ManagementObjectCollection list = new ManagementObjectCollection();
        string file = Environment.GetEnvironmentVariable("WMI_WIN32_VOLUME");
        if (string.IsNullOrEmpty(file) || !query.Contains("Win32_Volume", StringComparison.OrdinalIgnoreCase))
            return list;

        foreach (string line in File.ReadAllLines(file))
        {
            string[] parts = line.Split('\t');
            string letter = parts.Length > 1 && parts[1].Length > 0 ? parts[1] : null;
            list.Add(new ManagementObject(new Dictionary<string, object> { ["DeviceID"] = parts[0], ["DriveLetter"] = letter }));
        }
        return list;
    }

    public void Dispose()
    {
    }
}

public class ManagementObjectCollection : List<ManagementObject>, IDisposable
{
    public void Dispose()
    {
    }
}

public class ManagementObject : IDisposable
{
    private readonly Dictionary<string, object> properties;

    internal ManagementObject(Dictionary<string, object> properties)
    {
        this.properties = properties;
    }

    public object this[string propertyName] => properties[propertyName];

    public void Dispose()
    {
    }
}
