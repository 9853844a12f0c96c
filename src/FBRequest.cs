/// <summary>
/// A Facebook app request, such as a gift, that a friend sent the player
/// </summary>
public class FBRequest
{
    public string Id { get; set; }
    public FBUser From { get; set; }
}
