/*
 * A version-migration hook whose body is empty, so calling it changes nothing.
 */
using Engine;

public class Migration
{
    public static void Migrate(string oldVersion, string newVersion, User user)
    {
    }
}
