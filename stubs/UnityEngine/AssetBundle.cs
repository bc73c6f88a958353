// Stand-in for Unity's asset bundles in a plain text format: a bundle file lists one name a line.
// The platform bundle's manifest lists the other bundles; any other bundle holds one GameObject per
// listed name. Also WWW, which reads a file path or file:// URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        internal string[] bundles;
        public string[] GetAllAssetBundles() => (string[])bundles.Clone();
    }

    public class AssetBundle : Object
    {
        private string[] lines;
        private Object[] assets;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            string[] lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return new AssetBundle { name = Path.GetFileName(path), lines = lines };
        }

        /// <summary>Done a frame later.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) =>
            new AssetBundleCreateRequest { assetBundle = LoadFromFile(path), doneFrame = Host.frameCount + 1 };

        public T LoadAsset<T>(string name) where T : Object
        {
            if (typeof(T) == typeof(AssetBundleManifest))
            {
                return name == "AssetBundleManifest" ? (T)(Object)new AssetBundleManifest { name = name, bundles = lines } : null;
            }
            return LoadAllAssets().OfType<T>().FirstOrDefault(a => a.name == name);
        }

        public Object[] LoadAllAssets()
        {
            if (destroyed) return new Object[0];
            return assets ??= lines.Select(n => (Object)Host.CreateAsset(n)).ToArray();
        }

        public AssetBundleRequest LoadAllAssetsAsync() =>
            new AssetBundleRequest { allAssets = LoadAllAssets(), doneFrame = Host.frameCount + 1 };

        /// <summary>Releases the bundle; with true, the assets loaded from it too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && assets != null) foreach (Object a in assets) Destroy(a);
            destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; }
    }

    public class WWW : CustomYieldInstruction
    {
        private readonly int doneFrame;
        private readonly byte[] bytes;

        public string url { get; }
        public string error { get; }
        public bool isDone => Host.frameCount >= doneFrame;
        public override bool keepWaiting => !isDone;

        /// <summary>Reads a file path or file:// URL; done a frame later, with an error when it cannot be read.</summary>
        public WWW(string url)
        {
            this.url = url;
            doneFrame = Host.frameCount + 1;
            try
            {
                string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>A texture of the size in the PNG header (8x8 when the data is no PNG, as Unity shows).</summary>
        public Texture2D texture
        {
            get
            {
                bool png = bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                var tex = png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(8, 8);
                tex.name = Path.GetFileNameWithoutExtension(url);
                return tex;
            }
        }

        int BigEndian(int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }
}
