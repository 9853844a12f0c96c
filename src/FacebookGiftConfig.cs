using System.Collections.Generic;

/// <summary>
/// The Open Graph gifts that the player can send to friends
/// </summary>
public class FacebookGiftConfig
{
    public List<OpenGraphGift> Gifts { get; set; }
}

public class OpenGraphGift
{
    public string ObjectId { get; set; }
    public string Title { get; set; }
    public string Message { get; set; }
    public string Data { get; set; }
}
