using Google.Cloud.Firestore;

/*
 gcloudcli 설치는
 관리자모드로 PowerShell 실행하여 'Set-ExecutionPolicy RemoteSigned' 실행확인후
 https://cloud.google.com/sdk/docs/install?hl=ko 에서 다운로드 설치함
 설치후 일반 PowerShell에서 gcloudcli init으로 인증 후 추가소스 설치를 위해 관리자모드에서 gcloud components list 실행함
 */

public class CloudFireStoreClass {
    public string errmsg = "";

    public static readonly string ProjectId = "<firebase-project-id>";

    /// <summary> 
    /// 파이어스토어 초기화
    /// </summary>
    public CloudFireStoreClass() {
        //다운로드 받은 jsonkey 파일
        string file = @"./certification.json";
        // Without the key file the constructor only records errmsg and leaves the credentials
        // variable unset; callers must check errmsg before using the store.
        if (!File.Exists(file)) {
            errmsg = "not found key-file.";
            return;
        }
        // The relative path is resolved against the process working directory, so the key file
        // must sit next to where the tool is started.
        Environment.SetEnvironmentVariable("GOOGLE_APPLICATION_CREDENTIALS", file);
    }


    /// <summary> 
    /// firestore문서를 쓰거나 수정한다.
    /// </summary>
    /// <param name="nameCollection">컬랙션 명</param>
    /// <param name="nameDocument">문서 명</param>
    /// <param name="dicField">필드값</param>
    /// <param name="operation">작업여부 set or update</param>
    public async Task AsyncFirestoreSET(string nameCollection, string nameDocument,
     Dictionary<string, object> dicField, int operation = 0) {

        // A new FirestoreDb is created on every call; nothing is cached between operations.
        DocumentReference _document = FirestoreDb.Create(ProjectId).Collection(nameCollection).Document(nameDocument);

        // Any operation value other than 0 or 1 does nothing and completes without error.
        switch (operation) {
            case 0:
                //set
                await _document.SetAsync(dicField);
                break;
            case 1:
                //update
                await _document.UpdateAsync(dicField);
                break;
        }
    }

    /// <summary>
    /// firestore문서를 삭제한다. async로 해야 잘 작동함
    /// </summary>
    /// <param name="nameCollection">컬랙션 명</param>
    /// <param name="nameDocument">문서 명</param>
    public async Task AsyncFirestoreDEL(string nameCollection, string nameDocument) {
        DocumentReference _document = FirestoreDb.Create(ProjectId).Collection(nameCollection).Document(nameDocument);
        await _document.DeleteAsync();
    }

    /// <summary>
    /// firestore 문서를 읽는다
    /// </summary>
    /// <param name="nameCollection">컬랙션 명</param>
    /// <returns></returns>
    public async Task<Dictionary<string, object>> AsyncFirestoreRead(string nameCollection, string nameOrder = "") {
        // The order field defaults to an empty string, which Firestore rejects as a field path, so
        // an empty one leaves the documents in the service's own order.
        Query query = FirestoreDb.Create(ProjectId).Collection(nameCollection);
        if (nameOrder != "") {
            query = query.OrderBy(nameOrder);
        }
        var res = await query.GetSnapshotAsync();
        Dictionary<string, object> _result = new Dictionary<string, object>();
        foreach (var doc in res.Documents) {
            // Add throws on a duplicate key, but document IDs within one collection are unique, so
            // each document becomes one entry keyed by its ID.
            _result.Add(doc.Id, doc.ToDictionary());
        }

        return _result;
    }

    //특정 열만 읽어옴        
    public async Task<Dictionary<string, object>> AsyncFirestoreRead2 (
        string nameCollection, string nameSelect = "", string nameOrder = "") {
        // Only the selected field is returned in each document's dictionary; ordering is applied
        // after the projection. An empty select or order field, the default, is left out.
        Query query = FirestoreDb.Create(ProjectId).Collection(nameCollection);
        if (nameSelect != "") {
            query = query.Select(nameSelect);
        }
        if (nameOrder != "") {
            query = query.OrderBy(nameOrder);
        }
        var res = await query.GetSnapshotAsync();
        Dictionary<string, object> _result = new Dictionary<string, object>();
        foreach (var doc in res.Documents) {
            _result.Add(doc.Id, doc.ToDictionary());
        }

        return _result;
    }

}
