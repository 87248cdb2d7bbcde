/*
 * Points WMI_WIN32_VOLUME at a temp file of volume lines, each a DeviceID, a tab and a drive
 * letter, which the System.Management searcher here reads. The test expects getDriveGuid to return
 * the GUID inside the braces of the C: volume's DeviceID, or an empty string when no line has C:.
 */
using CvThumb;

public class DriveGuidTests
{
    [Fact]
    public void GivesGuidOfDriveCOrEmpty()
    {
        string file = Path.GetTempFileName();
        string before = Environment.GetEnvironmentVariable("WMI_WIN32_VOLUME");
        try
        {
            Environment.SetEnvironmentVariable("WMI_WIN32_VOLUME", file);
            // The first line's letter is empty, so its DriveLetter is null; C: is third, after a
            // volume with no letter and one on D:.
            File.WriteAllLines(file, new[] {
                "\\\\?\\Volume{11111111-2222-3333-4444-555555555555}\\\t",
                "\\\\?\\Volume{aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee}\\\tD:",
                "\\\\?\\Volume{0a1b2c3d-0000-1111-2222-333344445555}\\\tC:",
            });
            Assert.Equal("0a1b2c3d-0000-1111-2222-333344445555", new DriveGuid().getDriveGuid());

            File.WriteAllLines(file, new[] { "\\\\?\\Volume{aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee}\\\tD:" });
            Assert.Equal("", new DriveGuid().getDriveGuid());
        }
        finally
        {
            // Restoring the variable keeps this file from changing what other tests see.
            Environment.SetEnvironmentVariable("WMI_WIN32_VOLUME", before);
        }
    }
}
