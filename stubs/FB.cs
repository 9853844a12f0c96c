// Stand-in for Facebook's SDK (FB), whose servers can't be reached here: it keeps in memory
// the app requests sent and the request ids deleted, for the host and the tests to read.
using System.Collections.Generic;

public static class FB
{
    public class AppRequestSent
    {
        public string Message, Title, ObjectId, Data;
        public string[] To;
    }

    public static readonly List<AppRequestSent> AppRequests = new List<AppRequestSent>();
    public static readonly List<string> DeletedRequestIds = new List<string>();

    public static void AppRequest(string message, string[] to, string data, string title, string objectId)
    {
        AppRequests.Add(new AppRequestSent { Message = message, To = to, Data = data, Title = title, ObjectId = objectId });
    }

    public static void DeleteRequest(string requestId)
    {
        DeletedRequestIds.Add(requestId);
    }
}
