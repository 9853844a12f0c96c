/*
 * Keeps one player User for the process: the first Instance access asks each persistence in order,
 * otherwise creates a level 1 user with starting credits; a user saved under another version is
 * migrated, then stamped current. Save writes the same User to every persistence.
 */
using System.Linq;
using Engine;

/// <summary>
/// Holds the player, loaded from the platform's persistence on first use
/// </summary>
public class UserManager
{
    private static UserManager instance;

    public static UserManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserManager();
            }

            return instance;
        }
    }

    public User User { get; private set; }

    private UserManager()
    {
        // Select is lazy, so FirstOrDefault stops at the first non-null load and later
        // persistences are never read.
        User = PlatformConstants.Persistence.Select(p => p.Load()).FirstOrDefault(u => u != null);

        if (User == null)
        {
            User = new User
            {
                Credits = PlatformConstants.StartingCredits,
                Level = new Level { LevelNum = 1 },
                GameVersion = PlatformConstants.GAME_VERSION
            };
        }
        else if (User.GameVersion != PlatformConstants.GAME_VERSION)
        {
            Migration.Migrate(User.GameVersion, PlatformConstants.GAME_VERSION, User);
            User.GameVersion = PlatformConstants.GAME_VERSION;
        }
    }

    public void Save(bool force)
    {
        foreach (var persistence in PlatformConstants.Persistence)
        {
            persistence.Save(User);
        }
    }
}
