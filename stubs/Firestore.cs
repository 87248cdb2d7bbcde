// Stand-in for the Google.Cloud.Firestore client library and the Cloud Firestore service, which
// can't be had on these machines. It holds only the members that CloudFireStoreClass calls and
// keeps the documents in memory for the life of the process, one store per project id. It asks
// for no credentials.
using System.Collections.Concurrent;

namespace Google.Cloud.Firestore;

public class FirestoreDb {
    private static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, Dictionary<string, object>>> Collections = new();

    private readonly string projectId;

    private FirestoreDb(string projectId) {
        this.projectId = projectId;
    }

    public static FirestoreDb Create(string projectId) {
        return new FirestoreDb(projectId);
    }

    public CollectionReference Collection(string name) {
        return new CollectionReference(Collections.GetOrAdd(projectId + "/" + name, _ => new()));
    }
}

public class Query {
    // Each document's fields are never changed in place: a write stores a new dictionary.
    protected readonly ConcurrentDictionary<string, Dictionary<string, object>> documents;
    private readonly string orderField;
    private readonly string selectField;

    internal Query(ConcurrentDictionary<string, Dictionary<string, object>> documents, string orderField = null, string selectField = null) {
        this.documents = documents;
        this.orderField = orderField;
        this.selectField = selectField;
    }

    public Query OrderBy(string field) {
        return new Query(documents, CheckFieldPath(field), selectField);
    }

    public Query Select(string field) {
        return new Query(documents, orderField, CheckFieldPath(field));
    }

    // As in Firestore, an empty field path is rejected.
    private static string CheckFieldPath(string field) {
        if (string.IsNullOrEmpty(field)) {
            throw new ArgumentException("A field path must not be empty.", nameof(field));
        }
        return field;
    }

    public Task<QuerySnapshot> GetSnapshotAsync() {
        // As in Firestore, documents come in order of their ids unless a field orders them, and then
        // those without that field are left out and ties go by id.
        IEnumerable<KeyValuePair<string, Dictionary<string, object>>> found = documents.OrderBy(d => d.Key, StringComparer.Ordinal);
        if (orderField != null) {
            found = found.Where(d => d.Value.ContainsKey(orderField))
                .OrderBy(d => d.Value[orderField], Comparer<object>.Create(CompareValues));
        }
        var snapshots = found.Select(d => new DocumentSnapshot(d.Key, selectField == null ? d.Value
            : d.Value.Where(f => f.Key == selectField).ToDictionary(f => f.Key, f => f.Value))).ToList();
        return Task.FromResult(new QuerySnapshot(snapshots));
    }

    private static int CompareValues(object a, object b) {
        if (IsNumber(a) && IsNumber(b)) {
            return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
        }
        return Comparer<object>.Default.Compare(a, b);
    }

    private static bool IsNumber(object value) {
        return value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;
    }
}

public class CollectionReference : Query {
    internal CollectionReference(ConcurrentDictionary<string, Dictionary<string, object>> documents) : base(documents) {
    }

    public DocumentReference Document(string id) {
        return new DocumentReference(documents, id);
    }
}

public class DocumentReference {
    private readonly ConcurrentDictionary<string, Dictionary<string, object>> documents;
    private readonly string id;

    internal DocumentReference(ConcurrentDictionary<string, Dictionary<string, object>> documents, string id) {
        this.documents = documents;
        this.id = id;
    }

    public Task SetAsync(Dictionary<string, object> fields) {
        documents[id] = new Dictionary<string, object>(fields);
        return Task.CompletedTask;
    }

    public Task UpdateAsync(Dictionary<string, object> fields) {
        if (!documents.TryGetValue(id, out var old)) {
            throw new InvalidOperationException("No document to update: " + id);
        }
        var updated = new Dictionary<string, object>(old);
        foreach (var field in fields) {
            updated[field.Key] = field.Value;
        }
        documents[id] = updated;
        return Task.CompletedTask;
    }

    public Task DeleteAsync() {
        documents.TryRemove(id, out _);
        return Task.CompletedTask;
    }
}

public class QuerySnapshot {
    public IReadOnlyList<DocumentSnapshot> Documents { get; }

    internal QuerySnapshot(IReadOnlyList<DocumentSnapshot> documents) {
        Documents = documents;
    }
}

public class DocumentSnapshot {
    private readonly Dictionary<string, object> fields;

    public string Id { get; }

    internal DocumentSnapshot(string id, Dictionary<string, object> fields) {
        Id = id;
        this.fields = fields;
    }

    public Dictionary<string, object> ToDictionary() {
        return new Dictionary<string, object>(fields);
    }
}
