// Stand-in for the AssetsTools.NET library, which no registry here serves: an object's fields
// read with a class database, and the class database package (classdata.tpk) in this stand-in's
// own plain text format, not Unity's. A package holds one database a block, each starting with
// "unity VERSION", the first Unity version it serves; under "class ID NAME" come the class's
// fields, one a line as "TYPE NAME", indented one space a level, with "align" after a value that
// is followed by padding to 4 bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AssetsTools.NET
{
    public class AssetTypeValueField
    {
        internal string Name;
        internal object Value;
        internal readonly List<AssetTypeValueField> Children = new List<AssetTypeValueField>();

        public AssetTypeValueField this[string name] =>
            Children.FirstOrDefault(c => c.Name == name) ?? throw new ArgumentException($"The field {Name} has no child {name}.");

        public string AsString => Value as string;
    }

    public class ClassDatabaseFile
    {
        internal readonly Version FirstVersion;
        internal readonly Dictionary<int, FieldTemplate> Classes = new Dictionary<int, FieldTemplate>();

        internal ClassDatabaseFile(Version firstVersion)
        {
            FirstVersion = firstVersion;
        }

        internal static List<ClassDatabaseFile> ReadPackage(Stream stream)
        {
            var databases = new List<ClassDatabaseFile>();
            var parents = new List<FieldTemplate>();
            foreach (string line in new StreamReader(stream, Encoding.UTF8).ReadToEnd().Split('\n'))
            {
                string text = line.TrimEnd('\r');
                string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                    continue;
                int depth = text.Length - text.TrimStart(' ').Length;
                if (depth == 0 && words[0] == "unity")
                {
                    databases.Add(new ClassDatabaseFile(ParseVersion(words[1])));
                }
                else if (depth == 0 && words[0] == "class")
                {
                    var root = new FieldTemplate(words[2], "Base", false);
                    databases.Last().Classes[int.Parse(words[1])] = root;
                    parents.Clear();
                    parents.Add(root);
                }
                else
                {
                    var field = new FieldTemplate(words[0], words[1], words.Length > 2 && words[2] == "align");
                    parents[depth - 1].Children.Add(field);
                    parents.RemoveRange(depth, parents.Count - depth);
                    parents.Add(field);
                }
            }
            return databases;
        }

        /// <summary>"2021.3.16f1" becomes 2021.3.16: the numbers before the release letter.</summary>
        internal static Version ParseVersion(string unityVersion)
        {
            var numbers = new string(unityVersion.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray())
                .Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).Concat(new[] { 0, 0, 0 }).Take(3).ToArray();
            return new Version(numbers[0], numbers[1], numbers[2]);
        }
    }

    internal class FieldTemplate
    {
        internal readonly string Type;
        internal readonly string Name;
        internal readonly bool Align;
        internal readonly List<FieldTemplate> Children = new List<FieldTemplate>();

        internal FieldTemplate(string type, string name, bool align)
        {
            Type = type;
            Name = name;
            Align = align;
        }

        internal AssetTypeValueField Read(BinaryReader reader)
        {
            var field = new AssetTypeValueField { Name = Name };
            switch (Type)
            {
                case "string":
                    field.Value = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
                    break;
                case "UInt8":
                case "bool":
                    field.Value = reader.ReadByte();
                    break;
                case "int":
                    field.Value = reader.ReadInt32();
                    break;
                case "SInt64":
                    field.Value = reader.ReadInt64();
                    break;
                default:
                    field.Children.AddRange(Children.Select(c => c.Read(reader)));
                    break;
            }
            if (Align || Type == "string")
                BinaryUtil.Align(reader.BaseStream, 4);
            return field;
        }
    }
}
