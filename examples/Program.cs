// Calls every job of the library once, as a caller would, and prints what comes back.
// Run it with WMI_WIN32_VOLUME=examples/volumes.txt off Windows (see the README).
using CvThumb;

string iniPath = Path.Combine(Path.GetTempPath(), "backend-example.xml");
// Deleting the file makes each run start from nothing, so the Height read below gives its default
// 480.
File.Delete(iniPath);
// WriteProfileString returns a bool, so this prints True or False.
Console.WriteLine("write a setting: " + new ClsXmlIni(iniPath).WriteProfileString("Window", "Width", "800"));
Console.WriteLine("read a setting: " + new ClsXmlIni(iniPath).GetProfileString("Window", "Width", "640"));
Console.WriteLine("read a missing setting: " + new ClsXmlIni(iniPath).GetProfileString("Window", "Height", "480"));

var store = new CloudFireStoreClass();
// The test shows errmsg is "not found key-file." when certification.json is missing from the
// working folder, and empty when it is there.
Console.WriteLine("open Firestore: errmsg \"" + store.errmsg + "\"");
await store.AsyncFirestoreSET("fruits", "apple", new Dictionary<string, object> { ["price"] = 300L, ["color"] = "red" });
await store.AsyncFirestoreSET("fruits", "melon", new Dictionary<string, object> { ["price"] = 900L, ["color"] = "green" });
await store.AsyncFirestoreSET("fruits", "lemon", new Dictionary<string, object> { ["price"] = 200L, ["color"] = "yellow" });
// Ordered by price: lemon 200, apple 300, melon 900.
await Print("read a collection by price", store.AsyncFirestoreRead("fruits", "price"));
// Mode 1 merges the new price into melon, so it keeps its color and now sorts first at 100.
await store.AsyncFirestoreSET("fruits", "melon", new Dictionary<string, object> { ["price"] = 100L }, 1);
await Print("after updating melon's price", store.AsyncFirestoreRead("fruits", "price"));
await store.AsyncFirestoreDEL("fruits", "lemon");
await Print("after deleting lemon", store.AsyncFirestoreRead("fruits", "price"));
// Only color comes back: melon green, then apple red.
await Print("read the color field by price", store.AsyncFirestoreRead2("fruits", "color", "price"));

Console.WriteLine("drive C's GUID: " + new DriveGuid().getDriveGuid());

static async Task Print(string title, Task<Dictionary<string, object>> read)
{
    Console.WriteLine(title + ":");
    foreach (var doc in await read)
    {
        // Each value the reads give is one document's field dictionary.
        var fields = (Dictionary<string, object>)doc.Value;
        Console.WriteLine("  " + doc.Key + " " + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value)));
    }
}
