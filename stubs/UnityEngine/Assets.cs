// Stand-in for Unity's cameras, renderers, assets, audio, Resources and PlayerPrefs
// (UnityEngine), with the members the game calls. Nothing is drawn or heard: the player prints
// what would show and which clips start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>An orthographic camera: world units map to screen pixels through orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                // Checks only that the object is active, not that the camera is enabled, unlike
                // Unity, whose Camera.main skips disabled cameras.
                foreach (Component c in Engine.ActiveComponents(typeof(Camera)))
                    if (c.gameObject.CompareTag("MainCamera"))
                        return (Camera)c;
                return null;
            }
        }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        /// <summary>
        /// The camera's rotation and projection are ignored and the view is always orthographic,
        /// unlike Unity, which maps points through the camera's full projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class TextAsset : Object
    {
    }

    public class AudioClip : Object
    {
        internal float length;

        /// <summary>A clip that plays for length seconds.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays its clip for the clip's length in game time; pausing holds what is left.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt, left;
        bool playing, paused;

        public bool isPlaying { get { return playing && !paused && Time.realtimeSinceStartup < endsAt; } }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            if (!playing)
                return;
            endsAt = Time.realtimeSinceStartup + clip.length;
            Engine.SoundsStarted.Add(clip.name);
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            paused = true;
            left = endsAt - Time.realtimeSinceStartup;
        }

        public void UnPause()
        {
            if (!paused)
                return;
            paused = false;
            endsAt = Time.realtimeSinceStartup + left;
        }

        public void Stop() { playing = paused = false; }
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop even when loop is false, unlike Unity, where a system
        /// that does not loop stops playing once its particles are done.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// Reads the Resources folder: a PNG is a Texture of its width and height, a .txt a TextAsset,
    /// a .prefab a GameObject of its name.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(Engine.ResourcesPath, path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                // The width and height are the first two fields of the IHDR chunk.
                return new Texture { name = name, width = BigEndian(png, 16), height = BigEndian(png, 20) };
            }
            if (File.Exists(file + ".txt"))
                return new TextAsset { name = name };
            if (File.Exists(file + ".prefab"))
            {
                // The prefab's file is not read: the asset is an empty GameObject named after it,
                // unlike Unity, which loads the saved objects and components.
                GameObject prefab = new GameObject(name) { isAsset = true };
                Engine.objects.Remove(prefab);
                return prefab;
            }
            return null;
        }

        /// <summary>
        /// Both bodies are empty, so nothing is freed, unlike Unity, which releases the memory of
        /// the named or unused assets.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static void UnloadUnusedAssets() { }

        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    /// <summary>Kept in a plain file, one value a line, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path = "prefs.txt";

        /// <summary>The player's setting: the file that holds the prefs, read anew when set.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length == 3)
                            values[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[0] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // The file is rewritten on every change, unlike Unity, which writes prefs on quit or
            // when PlayerPrefs.Save is called.
            Save();
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
                lines.Add((kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    /// <summary>Writes blank PNG images: a picture format, for screenshots.</summary>
    internal static class Png
    {
        internal static byte[] Blank(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            // 8-bit greyscale: each row is a filter byte then one byte a pixel, all zero.
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[(width + 1) * height], 0, (width + 1) * height);
            byte[] header = new byte[13];
            Put(header, 0, width);
            Put(header, 4, height);
            header[8] = 8;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
                body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            byte[] n = new byte[4];
            Put(n, 0, data.Length);
            s.Write(n, 0, 4);
            s.Write(body, 0, body.Length);
            Put(n, 0, (int)Crc(body));
            s.Write(n, 0, 4);
        }

        static uint Crc(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }

        static void Put(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
