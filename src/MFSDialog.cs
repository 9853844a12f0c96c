using System.Collections.Generic;

public class MFSDialog
{
    /// <summary>
    /// Ids of the friends that were sent a request
    /// </summary>
    public static HashSet<string> SentRequests = new HashSet<string>();
}
