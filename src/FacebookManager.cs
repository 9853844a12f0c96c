/// <summary>
/// The game's way to Facebook: hands gifts and request deletions on to the SDK
/// </summary>
public class FacebookManager
{
    private static FacebookManager instance;

    public static FacebookManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FacebookManager();
            }

            return instance;
        }
    }

    public void SendGift(string objectId, string message, string[] to, string title, string data)
    {
        FB.AppRequest(message, to, data, title, objectId);
    }

    public void DeleteRequest(string requestId)
    {
        FB.DeleteRequest(requestId);
    }
}
