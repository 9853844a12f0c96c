/// <summary>
/// A Facebook user: the player's friend or the sender of a request
/// </summary>
public class FBUser
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string FirstName { get; set; }
    public string ImageUrl { get; set; }
}
