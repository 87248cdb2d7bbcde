// Stand-in for WMI's System.Management, which is part of Windows, for builds on other systems.
// It holds only what DriveGuid calls, and answers the Win32_Volume query with the volumes listed
// in the text file that the environment variable WMI_WIN32_VOLUME names: one volume a line, its
// DeviceID, a tab, then its DriveLetter (empty for a volume with no letter). No variable, no volumes.
namespace System.Management;

public class ManagementObjectSearcher
{
    private readonly string query;

    public ManagementObjectSearcher(string query)
    {
        this.query = query;
    }

    public List<ManagementObject> Get()
    {
        List<ManagementObject> list = new List<ManagementObject>();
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
}

public class ManagementObject
{
    private readonly Dictionary<string, object> properties;

    internal ManagementObject(Dictionary<string, object> properties)
    {
        this.properties = properties;
    }

    public object this[string propertyName] => properties[propertyName];
}
