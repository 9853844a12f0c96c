namespace Engine
{
    public class User
    {
        public double Credits { get; set; }
        public Level Level { get; set; }

        /// <summary>
        /// The game version the user was saved under
        /// </summary>
        public string GameVersion { get; set; }
    }

    public class Level
    {
        public int LevelNum { get; set; }
    }
}
