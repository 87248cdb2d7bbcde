/*
 * Finds the volume GUID of the C: drive by querying the WMI Win32_Volume class. For each volume
 * that has a drive letter, it pulls the braced GUID out of its DeviceID, and once the letter
 * starts with C it returns that GUID with the braces removed. If no C volume is found it returns
 * an empty string.
 */
using System.Management;
using System.Text.RegularExpressions;

namespace CvThumb;
internal class DriveGuid
{
    public DriveGuid()
    {

    }

    public string getDriveGuid()
    {
        List<string> list = new List<string>();
        using ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Volume");
        using ManagementObjectCollection volumes = searcher.Get();
        foreach (ManagementObject queryObj in volumes)
        {
            using ManagementObject volume = queryObj;
            string DeviceID = "";
            string DriveLetter = "";
            string GUID = "";

            if (queryObj["DeviceID"] != null)
                DeviceID = queryObj["DeviceID"].ToString();

            if (queryObj["DriveLetter"] != null)
                DriveLetter = queryObj["DriveLetter"].ToString();

            if (DriveLetter.Length > 0)
            {
                // Groups[0] is the whole match, so the GUID keeps its braces until they are
                // stripped below.
                Match match = Regex.Match(DeviceID, "{([A-Fa-f0-9]{8})\\-([A-Fa-f0-9]{4})\\-([A-Fa-f0-9]{4})\\-([A-Fa-f0-9]{4})\\-([A-Fa-f0-9]{12})}");
                if (match != null)
                {
                    GUID = match.Groups[0].Value;
                    list.Add(GUID);
                }

                if (DriveLetter.Substring(0, 1).ToUpper() == "C")
                {
                    GUID = GUID.Replace("{", "").Replace("}", "");
                    return GUID;
                }
            }
        }

        return "";
    }

}
