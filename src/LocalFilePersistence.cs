using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Engine
{
    public interface IPersistence
    {
        /// <summary>
        /// The saved user, or null when none is saved
        /// </summary>
        User Load();

        void Save(User user);
    }

    /// <summary>
    /// Keeps the user as a file under the app's persistent data path
    /// </summary>
    public class LocalFilePersistence : IPersistence
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "user.json"); }
        }

        public User Load()
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }

            return JsonSerializer.Deserialize<User>(File.ReadAllText(FilePath));
        }

        public void Save(User user)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(user));
        }
    }
}
