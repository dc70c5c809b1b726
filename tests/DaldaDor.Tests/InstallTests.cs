/*
 * Tests installing into a throwaway copy of the stubs/game tree, driven through Form1's buttons.
 * The constructor copies the tree into a fresh temporary folder and Dispose deletes it, so every
 * test starts from the same files. The Steam test checks the assets file object by object, using
 * ReadObjects to split it into byte arrays keyed by path ID. The missing-game tests compare the
 * whole file, or only the dialog text and the progress bar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DaldaDor.Tests
{
    public class InstallTests : IDisposable
    {
        /// <summary>
        /// The folder name is random and xUnit builds a new instance for each test, so each test
        /// gets its own copy.
        /// </summary>
        private readonly string game = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string assets;

        public InstallTests()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Repo.Root, "stubs", "game"), "*", SearchOption.AllDirectories))
            {
                // Path.Combine leaves no trailing separator, so the cut leaves a relative part
                // with a leading separator, such as "/PCBS2.exe", which is appended to the temp
                // folder.
                string copy = game + file.Substring(Path.Combine(Repo.Root, "stubs", "game").Length);
                // File.Copy needs the parent folders to exist, so they are created first.
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            assets = Path.Combine(game, "PCBS2_Data", "resources.assets");
        }

        public void Dispose()
        {
            Directory.Delete(game, true);
        }

        [Fact]
        public void SteamButtonReplacesLanguageSourceAndKeepsOtherObjects()
        {
            // Snapshot of every object before any install; both runs are checked against it.
            var before = ReadObjects(assets);
            byte[] payload = File.ReadAllBytes(Path.Combine(Repo.Root, "src", "LanguageSource-resources.assets-75662.dat"));
            using var host = new LinkHost();
            UiSession.Run(host.Url, ui =>
            {
                ui.Get<TextBox>("dosyakonumu").Text = game;
                // A second install runs on the file that the first one wrote.
                for (int run = 1; run <= 2; run++)
                {
                    ui.Messages.Clear();
                    ui.Get<Button>("steamButton").PerformClick();
                    // Waits for exactly two dialogs and for the bar to be hidden again, so the
                    // install has fully finished before the file is read.
                    ui.PumpUntil(() => ui.Messages.Count == 2 && !ui.Get<ProgressBar>("progressBar1").Visible);
                    Assert.StartsWith("Türkçe yama, Tamam butonuna tıklandıktan", ui.Messages[0]);
                    Assert.Equal("Türkçe yama kuruldu!", ui.Messages[1]);

                    var after = ReadObjects(assets);
                    // Three checks: the same set of path IDs, object 75662 now equal to the
                    // payload file, and every other object byte-identical to the snapshot. Passing
                    // on the second run shows that installing twice gives the same result.
                    Assert.Equal(before.Keys, after.Keys);
                    Assert.Equal(payload, after[75662]);
                    Assert.All(before.Keys.Where(id => id != 75662), id => Assert.Equal(before[id], after[id]));
                    // No file ending in .Solmevo may remain anywhere under the game folder.
                    Assert.Empty(Directory.GetFiles(game, "*.Solmevo", SearchOption.AllDirectories));
                }
            });
        }

        [Theory]
        [InlineData(0)]
        [InlineData(583679)]
        public void InstallWithoutTheGameChangesNothing(int exeSize)
        {
            string exe = Path.Combine(game, "PCBS2.exe");
            // Zero removes the executable. Any other size overwrites it with that many zero bytes,
            // and both cases must be reported as a missing game.
            if (exeSize == 0)
                File.Delete(exe);
            else
                File.WriteAllBytes(exe, new byte[exeSize]);
            // The whole file is compared afterwards, so even a partial write would fail the test.
            byte[] before = File.ReadAllBytes(assets);
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                ui.Get<TextBox>("dosyakonumu").Text = game;
                ui.Messages.Clear();
                ui.Get<Button>("epicButton").PerformClick();
                ui.PumpUntil(() => ui.Messages.Count == 1);
                Assert.Equal("Oyun bulunamadı!", ui.Messages[0]);
            });
            Assert.Equal(before, File.ReadAllBytes(assets));
        }

        [Fact]
        public void InstallFromAMissingFolderSaysSoAndHidesTheBar()
        {
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                ui.Get<TextBox>("dosyakonumu").Text = Path.Combine(game, "missing");
                ui.Messages.Clear();
                ui.Get<Button>("steamButton").PerformClick();
                ui.PumpUntil(() => ui.Messages.Count == 1);
                Assert.StartsWith("Hata: ", ui.Messages[0]);
                Assert.False(ui.Get<ProgressBar>("progressBar1").Visible);
            });
        }

        /// <summary>
        /// Each object's bytes by path ID, read from a serialized file of format 22 without type
        /// trees as the stand-in game has it.
        /// </summary>
        private static Dictionary<long, byte[]> ReadObjects(string path)
        {
            byte[] file = File.ReadAllBytes(path);
            // Eight big-endian bytes at offset 32 hold the data offset. Reversing them lets
            // BitConverter read them on a little-endian machine.
            long dataOffset = BitConverter.ToInt64(file.Skip(32).Take(8).Reverse().ToArray(), 0);
            // Skips the zero-terminated string that starts at byte 48, plus six further bytes, to
            // reach the type count.
            int at = Array.IndexOf(file, (byte)0, 48) + 6;
            int types = BitConverter.ToInt32(file, at);
            at += 4;
            for (int i = 0; i < types; i++)
                at += BitConverter.ToInt32(file, at) == 114 ? 39 : 23;
            var objects = new Dictionary<long, byte[]>();
            int count = BitConverter.ToInt32(file, at);
            at += 4;
            for (int i = 0; i < count; i++, at += 24)
            {
                // Rounds up to a multiple of four, e.g. 1234 becomes 1236. The entry then holds
                // the path ID at +0, the offset from dataOffset at +8 and the size at +16. The
                // loop's += 24 steps past it.
                at = (at + 3) & ~3;
                long start = dataOffset + BitConverter.ToInt64(file, at + 8);
                // If a path ID appeared twice, the later entry would overwrite the earlier one.
                objects[BitConverter.ToInt64(file, at)] = file.Skip((int)start).Take(BitConverter.ToInt32(file, at + 16)).ToArray();
            }
            return objects;
        }
    }
}
