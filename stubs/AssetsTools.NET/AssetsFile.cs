// Stand-in for the AssetsTools.NET library, which no registry here serves: a Unity serialized
// file (formats 17 to 22, little-endian, without type trees) read into its header, types and
// object table, and written back with replaced objects and recomputed offsets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AssetsTools.NET.Extra;

namespace AssetsTools.NET
{
    public class AssetsFileMetadata
    {
        public string UnityVersion { get; internal set; }
    }

    public class AssetFileInfo
    {
        public ContentReplacerFromBuffer Replacer { get; set; }

        internal long PathId;
        internal long ByteStart;
        internal uint ByteSize;
        internal int TypeIndex;
        internal int ClassId;
    }

    public class ContentReplacerFromBuffer
    {
        internal readonly byte[] Buffer;

        public ContentReplacerFromBuffer(byte[] buffer)
        {
            Buffer = buffer;
        }
    }

    public class AssetsFileWriter : BinaryWriter
    {
        public AssetsFileWriter(string path) : base(File.Create(path))
        {
        }

        internal AssetsFileWriter(Stream stream) : base(stream, Encoding.UTF8, true)
        {
        }
    }

    public class AssetsFile
    {
        public AssetsFileMetadata Metadata { get; } = new AssetsFileMetadata();

        private readonly Stream stream;
        private readonly uint version;
        // Neither size of the metadata nor the data offset changes on writing: only the object
        // table's offsets and sizes do, and each of its entries has a fixed length.
        private readonly long metadataSize;
        private readonly long dataOffset;
        // The metadata before the object table (Unity version, platform, types) and after it
        // (scripts, externals, reference types, user information) is kept as it was read.
        private readonly byte[] metadataHead;
        private readonly byte[] metadataTail;
        private readonly List<AssetFileInfo> infos = new List<AssetFileInfo>();

        internal AssetsFile(Stream stream)
        {
            this.stream = stream;
            var reader = new BinaryReader(stream, Encoding.UTF8, true);
            metadataSize = BinaryUtil.ReadUInt32BE(reader);
            BinaryUtil.ReadUInt32BE(reader);
            version = BinaryUtil.ReadUInt32BE(reader);
            dataOffset = BinaryUtil.ReadUInt32BE(reader);
            // Only serialized formats 17 to 22 are read here, while AssetsTools.NET also reads
            // older formats.
            if (version < 17 || version > 22)
                throw new NotSupportedException($"Serialized file format {version} is not supported (17 to 22 are).");
            bool bigEndian = reader.ReadByte() != 0;
            reader.ReadBytes(3);
            if (version >= 22)
            {
                metadataSize = BinaryUtil.ReadUInt32BE(reader);
                BinaryUtil.ReadInt64BE(reader);
                dataOffset = BinaryUtil.ReadInt64BE(reader);
                reader.ReadInt64();
            }
            // A big-endian file throws here, unlike AssetsTools.NET, which reads both byte orders.
            if (bigEndian)
                throw new NotSupportedException("Big-endian serialized files are not supported.");

            long metadataStart = stream.Position;
            Metadata.UnityVersion = BinaryUtil.ReadCString(reader);
            reader.ReadInt32();
            // A file that carries type trees throws here, unlike AssetsTools.NET, which reads them
            // and can read an object's fields from them without a class database.
            if (reader.ReadBoolean())
                throw new NotSupportedException("Serialized files with type trees are not supported.");
            var classIds = new int[reader.ReadInt32()];
            for (int i = 0; i < classIds.Length; i++)
            {
                classIds[i] = reader.ReadInt32();
                reader.ReadByte();
                reader.ReadInt16();
                // A MonoBehaviour type carries its script's hash before the type hash.
                reader.ReadBytes(classIds[i] == (int)AssetClassID.MonoBehaviour ? 32 : 16);
            }

            long tableStart = stream.Position;
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                BinaryUtil.Align(stream, 4);
                var info = new AssetFileInfo { PathId = reader.ReadInt64() };
                info.ByteStart = version >= 22 ? reader.ReadInt64() : reader.ReadUInt32();
                info.ByteSize = reader.ReadUInt32();
                info.TypeIndex = reader.ReadInt32();
                info.ClassId = classIds[info.TypeIndex];
                infos.Add(info);
            }
            long tableEnd = stream.Position;

            metadataHead = BinaryUtil.ReadAt(stream, metadataStart, tableStart - metadataStart);
            metadataTail = BinaryUtil.ReadAt(stream, tableEnd, metadataStart + metadataSize - tableEnd);
        }

        public AssetFileInfo GetAssetInfo(long pathId)
        {
            return infos.FirstOrDefault(i => i.PathId == pathId);
        }

        public List<AssetFileInfo> GetAssetsOfType(AssetClassID type)
        {
            return infos.Where(i => i.ClassId == (int)type).ToList();
        }

        internal byte[] ReadObject(AssetFileInfo info)
        {
            return BinaryUtil.ReadAt(stream, dataOffset + info.ByteStart, info.ByteSize);
        }

        /// <summary>
        /// Writes the file at filePos of the writer's stream: every object keeps its bytes unless
        /// it has a replacer, and each starts on an 8-byte boundary of the data section.
        /// </summary>
        public void Write(AssetsFileWriter writer, long filePos)
        {
            var objects = infos.Select(i => i.Replacer?.Buffer ?? ReadObject(i)).ToList();
            var starts = new long[objects.Count];
            long dataSize = 0;
            for (int i = 0; i < objects.Count; i++)
            {
                starts[i] = (dataSize + 7) & ~7L;
                dataSize = starts[i] + objects[i].Length;
            }
            long fileSize = dataOffset + dataSize;

            Stream output = writer.BaseStream;
            output.Position = filePos;
            BinaryUtil.WriteUInt32BE(writer, version >= 22 ? 0 : (uint)metadataSize);
            BinaryUtil.WriteUInt32BE(writer, version >= 22 ? 0 : (uint)fileSize);
            BinaryUtil.WriteUInt32BE(writer, version);
            BinaryUtil.WriteUInt32BE(writer, version >= 22 ? 0 : (uint)dataOffset);
            writer.Write(new byte[4]);
            if (version >= 22)
            {
                BinaryUtil.WriteUInt32BE(writer, (uint)metadataSize);
                BinaryUtil.WriteInt64BE(writer, fileSize);
                BinaryUtil.WriteInt64BE(writer, dataOffset);
                writer.Write(0L);
            }

            writer.Write(metadataHead);
            writer.Write(infos.Count);
            for (int i = 0; i < infos.Count; i++)
            {
                BinaryUtil.Pad(writer, filePos, 4);
                writer.Write(infos[i].PathId);
                if (version >= 22)
                    writer.Write(starts[i]);
                else
                    writer.Write((uint)starts[i]);
                writer.Write((uint)objects[i].Length);
                writer.Write(infos[i].TypeIndex);
            }
            writer.Write(metadataTail);

            for (int i = 0; i < objects.Count; i++)
            {
                writer.Write(new byte[filePos + dataOffset + starts[i] - output.Position]);
                writer.Write(objects[i]);
            }
            writer.Flush();
        }

        public void Close()
        {
            stream.Dispose();
        }
    }

    internal static class BinaryUtil
    {
        public static uint ReadUInt32BE(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        public static long ReadInt64BE(BinaryReader reader)
        {
            return (long)ReadUInt32BE(reader) << 32 | ReadUInt32BE(reader);
        }

        public static void WriteUInt32BE(BinaryWriter writer, uint value)
        {
            writer.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
        }

        public static void WriteInt64BE(BinaryWriter writer, long value)
        {
            WriteUInt32BE(writer, (uint)(value >> 32));
            WriteUInt32BE(writer, (uint)value);
        }

        public static string ReadCString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                bytes.Add(b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        public static void Align(Stream stream, int size)
        {
            stream.Position = (stream.Position + size - 1) / size * size;
        }

        /// <summary>Writes zeros up to the next multiple of size, counted from start.</summary>
        public static void Pad(BinaryWriter writer, long start, int size)
        {
            long used = writer.BaseStream.Position - start;
            writer.Write(new byte[(size - used % size) % size]);
        }

        public static byte[] ReadAt(Stream stream, long position, long length)
        {
            var buffer = new byte[length];
            stream.Position = position;
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(buffer, read, (int)length - read);
                if (n == 0)
                    throw new EndOfStreamException("The file ends inside its own object table or data.");
                read += n;
            }
            return buffer;
        }
    }
}
