/// <summary>
/// Checks CloudFireStoreClass against the in-memory FirestoreDb, which keeps documents in a static
/// store keyed by project and collection for the whole process, so each test writes to its own
/// collection name and doesn't see the other's documents. The first test follows one collection
/// through writes, ordered and unordered reads, updates and a delete. The second shows which fields
/// and which order AsyncFirestoreRead2 gives. The third changes the working folder and
/// GOOGLE_APPLICATION_CREDENTIALS to see how the constructor finds its key file.
/// </summary>
public class CloudFireStoreClassTests {
    /// <summary>
    /// Builds an expected field dictionary from name/value pairs; a repeated name would make
    /// ToDictionary throw.
    /// </summary>
    private static Dictionary<string, object> Fields(params (string, object)[] fields) {
        return fields.ToDictionary(f => f.Item1, f => f.Item2);
    }

    [Fact]
    public async Task WritesReadsInOrderUpdatesAndDeletes() {
        var store = new CloudFireStoreClass();
        await store.AsyncFirestoreSET("users", "b", Fields(("rank", 2L), ("name", "Bo")));
        await store.AsyncFirestoreSET("users", "a", Fields(("rank", 1L), ("name", "Al")));
        // Document x has no rank, so a read ordered by rank leaves it out, while the unordered
        // read lists all three by id.
        await store.AsyncFirestoreSET("users", "x", Fields(("name", "No rank")));

        var read = await store.AsyncFirestoreRead("users", "rank");
        // Ordered by rank: a (1) comes before b (2).
        Assert.Equal(new[] { "a", "b" }, read.Keys);
        Assert.Equal(Fields(("rank", 1L), ("name", "Al")), read["a"]);
        Assert.Equal(new[] { "a", "b", "x" }, (await store.AsyncFirestoreRead("users")).Keys);

        // With mode 1 the new rank merges into a, which keeps name Al; with mode 2 the test
        // expects b to stay at rank 2, so the next read gives b (2) before a (3).
        await store.AsyncFirestoreSET("users", "a", Fields(("rank", 3L)), 1);
        await store.AsyncFirestoreSET("users", "b", Fields(("rank", 9L)), 2);
        read = await store.AsyncFirestoreRead("users", "rank");
        Assert.Equal(new[] { "b", "a" }, read.Keys);
        Assert.Equal(Fields(("rank", 3L), ("name", "Al")), read["a"]);
        Assert.Equal(Fields(("rank", 2L), ("name", "Bo")), read["b"]);

        // After b is deleted only a is left among ranked documents; x still exists but has no
        // rank.
        await store.AsyncFirestoreDEL("users", "b");
        Assert.Equal(new[] { "a" }, (await store.AsyncFirestoreRead("users", "rank")).Keys);
    }

    [Fact]
    public async Task Read2GivesOnlySelectedField() {
        var store = new CloudFireStoreClass();
        await store.AsyncFirestoreSET("items", "p", Fields(("order", 2L), ("name", "Pen")));
        await store.AsyncFirestoreSET("items", "q", Fields(("order", 1L), ("name", "Cup")));

        // Ordered by order, q (1) comes before p (2), and each document keeps only its name field.
        var read = await store.AsyncFirestoreRead2("items", "name", "order");
        Assert.Equal(new[] { "q", "p" }, read.Keys);
        Assert.Equal(Fields(("name", "Cup")), read["q"]);

        // With the default empty select or order field, nothing is left out or ordered.
        read = await store.AsyncFirestoreRead2("items", "name");
        // With no order field given, p still comes back with only its name field.
        Assert.Equal(Fields(("name", "Pen")), read["p"]);
        read = await store.AsyncFirestoreRead2("items", nameOrder: "order");
        // With no select field, both fields come back, still ordered q (1) then p (2).
        Assert.Equal(new[] { "q", "p" }, read.Keys);
        Assert.Equal(Fields(("order", 1L), ("name", "Cup")), read["q"]);
    }

    [Fact]
    public void ConstructorNeedsKeyFileInWorkingFolder() {
        // The new temp folder holds no certification.json, so the first construction finds no key
        // file.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string before = Directory.GetCurrentDirectory();
        try {
            Directory.SetCurrentDirectory(folder);
            // Clearing the variable first lets the test see that the constructor sets it only when
            // the file exists.
            Environment.SetEnvironmentVariable("GOOGLE_APPLICATION_CREDENTIALS", null);
            Assert.Equal("not found key-file.", new CloudFireStoreClass().errmsg);
            Assert.Null(Environment.GetEnvironmentVariable("GOOGLE_APPLICATION_CREDENTIALS"));

            // Content "{}" is enough here, since FirestoreDb.Create asks for no credentials.
            File.WriteAllText("certification.json", "{}");
            Assert.Equal("", new CloudFireStoreClass().errmsg);
            Assert.Equal("./certification.json", Environment.GetEnvironmentVariable("GOOGLE_APPLICATION_CREDENTIALS"));
        } finally {
            // The working folder is shared by the whole test process, so it is put back even if an
            // assertion fails.
            Directory.SetCurrentDirectory(before);
        }
    }
}
