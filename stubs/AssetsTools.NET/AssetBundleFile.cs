// Stand-in for the AssetsTools.NET library, which no registry here serves: a UnityFS asset bundle
// whose blocks are stored uncompressed, read into its directory and written back uncompressed,
// with the files given new data in place of their old bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AssetsTools.NET
{
    public class AssetBundleDirectoryInfo
    {
        internal string Name;
        internal long Offset;
        internal long Size;
        internal uint Flags;
        internal AssetsFile NewData;

        public void SetNewData(AssetsFile file)
        {
            NewData = file;
        }
    }

    public class AssetBundleBlockAndDirInfo
    {
        public AssetBundleDirectoryInfo[] DirectoryInfos { get; internal set; }
    }

    public class AssetBundleFile
    {
        private const uint HasDirectoryInfo = 0x40;
        private const uint BlocksInfoAtEnd = 0x80;
        private const uint PaddingBeforeBlocks = 0x200;

        public AssetBundleBlockAndDirInfo BlockAndDirInfo { get; } = new AssetBundleBlockAndDirInfo();

        private readonly Stream stream;
        private readonly uint formatVersion;
        private readonly string unityVersion;
        private readonly string unityRevision;
        private readonly long dataStart;

        internal AssetBundleFile(Stream stream)
        {
            this.stream = stream;
            var reader = new BinaryReader(stream, Encoding.UTF8, true);
            if (BinaryUtil.ReadCString(reader) != "UnityFS")
                throw new NotSupportedException("Only UnityFS bundles are supported.");
            formatVersion = BinaryUtil.ReadUInt32BE(reader);
            unityVersion = BinaryUtil.ReadCString(reader);
            unityRevision = BinaryUtil.ReadCString(reader);
            BinaryUtil.ReadInt64BE(reader);
            uint infoSize = BinaryUtil.ReadUInt32BE(reader);
            BinaryUtil.ReadUInt32BE(reader);
            uint flags = BinaryUtil.ReadUInt32BE(reader);
            if (formatVersion >= 7)
                BinaryUtil.Align(stream, 16);
            // A compressed header or block throws here, unlike AssetsTools.NET, whose
            // LoadBundleFile unpacks an LZMA or LZ4 bundle by default so that its files can be
            // read and written.
            if ((flags & 0x3F) != 0)
                throw new NotSupportedException("The bundle is compressed: only uncompressed bundles can be patched.");

            long afterHeader = stream.Position;
            if ((flags & BlocksInfoAtEnd) != 0)
                stream.Position = stream.Length - infoSize;
            reader.ReadBytes(16);
            int blockCount = (int)BinaryUtil.ReadUInt32BE(reader);
            for (int i = 0; i < blockCount; i++)
            {
                reader.ReadBytes(8);
                if (((reader.ReadByte() << 8 | reader.ReadByte()) & 0x3F) != 0)
                    throw new NotSupportedException("The bundle is compressed: only uncompressed bundles can be patched.");
            }
            var directory = new AssetBundleDirectoryInfo[BinaryUtil.ReadUInt32BE(reader)];
            for (int i = 0; i < directory.Length; i++)
            {
                directory[i] = new AssetBundleDirectoryInfo
                {
                    Offset = BinaryUtil.ReadInt64BE(reader),
                    Size = BinaryUtil.ReadInt64BE(reader),
                    Flags = BinaryUtil.ReadUInt32BE(reader),
                    Name = BinaryUtil.ReadCString(reader)
                };
            }
            BlockAndDirInfo.DirectoryInfos = directory;

            dataStart = (flags & BlocksInfoAtEnd) != 0 ? afterHeader : afterHeader + infoSize;
            if ((flags & PaddingBeforeBlocks) != 0)
                dataStart = (dataStart + 15) & ~15L;
        }

        public List<string> GetAllFileNames()
        {
            return BlockAndDirInfo.DirectoryInfos.Select(d => d.Name).ToList();
        }

        internal byte[] ReadFile(int index)
        {
            var entry = BlockAndDirInfo.DirectoryInfos[index];
            return BinaryUtil.ReadAt(stream, dataStart + entry.Offset, entry.Size);
        }

        /// <summary>
        /// Writes the bundle at filePos of the writer's stream, uncompressed, as one block that
        /// holds every file one after another; the block and directory information follows the
        /// header.
        /// </summary>
        public void Write(AssetsFileWriter writer, long filePos)
        {
            var files = new List<byte[]>();
            for (int i = 0; i < BlockAndDirInfo.DirectoryInfos.Length; i++)
            {
                var entry = BlockAndDirInfo.DirectoryInfos[i];
                if (entry.NewData == null)
                {
                    files.Add(ReadFile(i));
                    continue;
                }
                using var buffer = new MemoryStream();
                using (var fileWriter = new AssetsFileWriter(buffer))
                    entry.NewData.Write(fileWriter, 0);
                files.Add(buffer.ToArray());
            }

            using var info = new MemoryStream();
            using (var infoWriter = new BinaryWriter(info, Encoding.UTF8, true))
            {
                long dataSize = files.Sum(f => (long)f.Length);
                infoWriter.Write(new byte[16]);
                BinaryUtil.WriteUInt32BE(infoWriter, 1);
                BinaryUtil.WriteUInt32BE(infoWriter, (uint)dataSize);
                BinaryUtil.WriteUInt32BE(infoWriter, (uint)dataSize);
                infoWriter.Write(new byte[2]);
                BinaryUtil.WriteUInt32BE(infoWriter, (uint)files.Count);
                long offset = 0;
                for (int i = 0; i < files.Count; i++)
                {
                    var entry = BlockAndDirInfo.DirectoryInfos[i];
                    BinaryUtil.WriteInt64BE(infoWriter, offset);
                    BinaryUtil.WriteInt64BE(infoWriter, files[i].Length);
                    BinaryUtil.WriteUInt32BE(infoWriter, entry.Flags);
                    infoWriter.Write(Encoding.UTF8.GetBytes(entry.Name + "\0"));
                    offset += files[i].Length;
                }
            }

            writer.BaseStream.Position = filePos;
            writer.Write(Encoding.UTF8.GetBytes("UnityFS\0"));
            BinaryUtil.WriteUInt32BE(writer, formatVersion);
            writer.Write(Encoding.UTF8.GetBytes(unityVersion + "\0" + unityRevision + "\0"));
            long sizePos = writer.BaseStream.Position;
            BinaryUtil.WriteInt64BE(writer, 0);
            BinaryUtil.WriteUInt32BE(writer, (uint)info.Length);
            BinaryUtil.WriteUInt32BE(writer, (uint)info.Length);
            BinaryUtil.WriteUInt32BE(writer, HasDirectoryInfo);
            if (formatVersion >= 7)
                BinaryUtil.Pad(writer, filePos, 16);
            writer.Write(info.ToArray());
            files.ForEach(writer.Write);

            long end = writer.BaseStream.Position;
            writer.BaseStream.Position = sizePos;
            BinaryUtil.WriteInt64BE(writer, end - filePos);
            writer.BaseStream.Position = end;
            writer.Flush();
        }

        public void Close()
        {
            stream.Dispose();
        }
    }
}
