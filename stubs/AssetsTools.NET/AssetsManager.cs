// Stand-in for the AssetsTools.NET library, which no registry here serves: the manager that loads
// serialized files, bundles and the class database, and reads objects' fields with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AssetsTools.NET.Extra
{
    /// <summary>Unity's class IDs of the types that DaldaDor looks for.</summary>
    public enum AssetClassID
    {
        Texture2D = 28,
        TextAsset = 49,
        MonoBehaviour = 114,
        Font = 128
    }

    public class AssetsFileInstance
    {
        public AssetsFile file;

        internal AssetsFileInstance(AssetsFile file)
        {
            this.file = file;
        }
    }

    public class BundleFileInstance
    {
        public AssetBundleFile file;

        internal BundleFileInstance(AssetBundleFile file)
        {
            this.file = file;
        }
    }

    public class AssetsManager
    {
        private readonly List<AssetsFileInstance> files = new List<AssetsFileInstance>();
        private readonly List<BundleFileInstance> bundles = new List<BundleFileInstance>();
        private List<ClassDatabaseFile> classPackage = new List<ClassDatabaseFile>();
        private ClassDatabaseFile classDatabase;

        /// <summary>
        /// The stream is parsed as this stub's plain-text package, unlike AssetsTools.NET, which
        /// reads the binary .tpk format that this parser cannot read.
        /// </summary>
        public void LoadClassPackage(Stream stream)
        {
            classPackage = ClassDatabaseFile.ReadPackage(stream);
        }

        /// <summary>Picks the database of the newest first version that is not after unityVersion.</summary>
        public ClassDatabaseFile LoadClassDatabaseFromPackage(string unityVersion)
        {
            var version = ClassDatabaseFile.ParseVersion(unityVersion);
            classDatabase = classPackage.Where(d => d.FirstVersion <= version).OrderBy(d => d.FirstVersion).LastOrDefault()
                ?? throw new NotSupportedException($"The class package has no database for Unity {unityVersion}.");
            return classDatabase;
        }

        /// <summary>
        /// loadDeps is ignored here and in LoadAssetsFileFromBundle, unlike AssetsTools.NET, which
        /// with loadDeps true also loads the files this one depends on.
        /// </summary>
        public AssetsFileInstance LoadAssetsFile(string path, bool loadDeps)
        {
            var inst = Open(path, stream => new AssetsFileInstance(new AssetsFile(stream)));
            files.Add(inst);
            return inst;
        }

        public BundleFileInstance LoadBundleFile(string path)
        {
            var bundle = Open(path, stream => new BundleFileInstance(new AssetBundleFile(stream)));
            bundles.Add(bundle);
            return bundle;
        }

        public AssetsFileInstance LoadAssetsFileFromBundle(BundleFileInstance bundle, int index, bool loadDeps)
        {
            var inst = new AssetsFileInstance(new AssetsFile(new MemoryStream(bundle.file.ReadFile(index))));
            files.Add(inst);
            return inst;
        }

        public AssetTypeValueField GetBaseField(AssetsFileInstance inst, AssetFileInfo info)
        {
            if (classDatabase == null)
                throw new InvalidOperationException("No class database is loaded.");
            if (!classDatabase.Classes.TryGetValue(info.ClassId, out var template))
                throw new NotSupportedException($"The class database has no class {info.ClassId}.");
            using var reader = new BinaryReader(new MemoryStream(inst.file.ReadObject(info)));
            return template.Read(reader);
        }

        public void UnloadAll(bool unloadClassData)
        {
            files.ForEach(f => f.file.Close());
            bundles.ForEach(b => b.file.Close());
            files.Clear();
            bundles.Clear();
            if (unloadClassData)
            {
                classPackage.Clear();
                classDatabase = null;
            }
        }

        /// <summary>Reads a file that stays open for later reads; a file that fails to read is closed.</summary>
        private static T Open<T>(string path, Func<Stream, T> read)
        {
            var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                return read(stream);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }
    }
}
