/*
 * Checks that ClsXmlIni writes a value to an XML file and reads it back, with each step building a
 * new ClsXmlIni on the same path. Each test gets a fresh temp path with a GUID name, so it starts
 * with no file.
 */
using System.Xml;

public class ClsXmlIniTests
{
    private static string NewPath()
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
    }

    [Fact]
    public void WrittenValueIsReadBackAndReplaced()
    {
        string path = NewPath();
        Assert.True(new ClsXmlIni(path).WriteProfileString("App", "Key", "one"));
        Assert.Equal("one", new ClsXmlIni(path).GetProfileString("App", "Key", "none"));

        Assert.True(new ClsXmlIni(path).WriteProfileString("App", "Key", "two"));
        Assert.Equal("two", new ClsXmlIni(path).GetProfileString("App", "Key", "none"));
        // The file is loaded directly: it must begin with an XML declaration and hold one
        // INI/App/Key element after the second write, so the rewrite replaced the key rather than
        // adding another one.
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        Assert.IsType<XmlDeclaration>(doc.FirstChild);
        Assert.Equal(1, doc.SelectNodes("INI/App/Key").Count);
    }

    [Fact]
    public void MissingOrEmptyNamesGiveDefault()
    {
        string path = NewPath();
        // No file exists yet, and the read still gives the default.
        Assert.Equal("d", new ClsXmlIni(path).GetProfileString("App", "Key", "d"));
        new ClsXmlIni(path).WriteProfileString("App", "Key", "v");

        ClsXmlIni ini = new ClsXmlIni(path);
        Assert.Equal("d", ini.GetProfileString("Other", "Key", "d"));
        Assert.Equal("d", ini.GetProfileString("App", "Other", "d"));
        // An empty section or key name never matches: the read gives the default, and the writes
        // below return false.
        Assert.Equal("d", ini.GetProfileString("", "Key", "d"));
        Assert.Equal("d", ini.GetProfileString("App", "", "d"));
        Assert.False(ini.WriteProfileString("", "Key", "v"));
        Assert.False(ini.WriteProfileString("App", "", "v"));
    }
}
