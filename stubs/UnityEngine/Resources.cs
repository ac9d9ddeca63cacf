// Stand-in for the Unity engine (not the engine): assets read from Resources/ beside the program.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Resources/path.(any extension), or null. A PNG gives a Texture2D of its header's size,
        /// or a Sprite over the whole of it; other assets are named by their path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (systemTypeInstance != typeof(Sprite) && !typeof(Texture).IsAssignableFrom(systemTypeInstance))
            {
                Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
                asset.name = path;
                return asset;
            }
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                stream.ReadExactly(header);
            }
            Texture2D texture = new Texture2D { name = path, width = BigEndian(header, 16), height = BigEndian(header, 20) };
            if (systemTypeInstance == typeof(Sprite))
            {
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            return texture;
        }

        private static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }
}
