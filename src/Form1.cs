/*
 * Drives a borderless window that writes replacement asset data into a game's installed files and
 * opens addresses kept in a remote text file. GetLinks reads one numbered line of that file for
 * the sponsor image on load, for each logo click and for the pages opened after an install. The
 * install buttons call InstallPatch. It checks the game executable with oyunKontrol and indexes
 * the data folder with BuildFileIndex. It then loads each target assets file or bundle through
 * AssetsTools.NET, finds assets with FindByNameScan and swaps in embedded .dat payloads before
 * writing through a temporary file. AdvanceProgress both moves the bar and pumps messages, so the
 * window stays responsive while all of this runs on the UI thread.
 */
using AssetsTools.NET;
using AssetsTools.NET.Extra;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DaldaDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set to false by oyunKontrol when no executable is found.
        /// </summary>
        private static bool boyut = true;

        /// <summary>
        /// One client serves every download in this form, so GetLinks and the sponsor image fetch
        /// reuse its connections instead of creating a client per call.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

    
      
        /// <summary>
        /// Address of the link file. The DALDADOR_LINK_URL environment variable, when set, replaces
        /// the built-in default. Each line of the file is a separate link chosen by index: 0 to 2
        /// for the three logos, 3 for the sponsor image, 4 for its click target, and 5 to 7 for
        /// pages opened after a finished install.
        /// </summary>
        string linkUrl = Environment.GetEnvironmentVariable("DALDADOR_LINK_URL") ?? "https://links.example/main/links.txt";
        /// <summary>
        /// Every replacement InstallPatch applies. The entry sets no Unity3DBundle, so while that
        /// stays empty it goes through the loose-file branch. isReqPathID makes FindByNameScan look
        /// it up by the fixed path ID text in InstallPatch rather than by name.
        /// </summary>
        static readonly AssetReplaceInfo[] ReplaceList =
{
    new AssetReplaceInfo {AssetName = "LanguageSource", ResourcesFile = "resources.assets", RawDatFile = "LanguageSource-resources.assets-75662.dat", isReqPathID = true},
};
        /// <summary>
        /// Per-file name maps for FindByNameScan. The weak table ties each map's lifetime to its
        /// AssetsFileInstance, so a map goes away with its instance and is never shared with
        /// another loaded file.
        /// </summary>
        static readonly ConditionalWeakTable<AssetsFileInstance, Dictionary<string, AssetFileInfo>> _nameCache = new();
        /// <summary>
        /// Drag state for moving the borderless window: set on a left press, cleared on a left
        /// release.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// Press position in client coordinates, the fixed anchor that each MouseMove measures
        /// from.
        /// </summary>
        private Point startPoint;

        public Form1()
        {
            // Form2 is shown before this form is built. DoEvents lets Form2 paint, because the
            // Sleep that follows blocks the thread that would otherwise draw it for two seconds.
            Form2 form2 = new Form2();
            form2.Show();
            Application.DoEvents();
            System.Threading.Thread.Sleep(2000);
            form2.Hide();
            // Only the form's own surface raises these events, so a drag can start only where no
            // child control covers the form, such as the strip above altkaplama.
            this.MouseMove += new MouseEventHandler(Form1_MouseMove);
            this.MouseDown += new MouseEventHandler(Form1_MouseDown);
            this.MouseUp += new MouseEventHandler(Form1_MouseUp);
            // These styles draw into an off-screen buffer and paint everything in WM_PAINT, which
            // cuts flicker when the stretched background repaints during a drag.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);



            InitializeComponent();
        }

        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button == MouseButtons.Left)
            {
                isDragging = true;
                startPoint = new Point(e.X, e.Y);
            }
        }

        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                // The window moves along with the cursor, so the pointer stays near startPoint in
                // client coordinates and the difference is exactly how far to move. Example:
                // pressed at (100, 50) and now at (110, 45), the form moves 10 right and 5 up.
                int diffX = e.X - startPoint.X;
                int diffY = e.Y - startPoint.Y;
                this.Location = new Point(this.Location.X + diffX, this.Location.Y + diffY);
            }
        }

        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any other button leaves a drag running.
            if (e.Button == MouseButtons.Left)
            {
                isDragging = false;
            }
        }

       

        private async void Form1_Load(object sender, EventArgs e)
        {
            this.Size = new Size(1070, 625);
            this.Text = $"PC Building Simulator 2 Türkçe Yama V3";

            // A null or blank result covers a failed download, a short file and an empty line
            // alike.
            string? link1 = await GetLinks(linkUrl, 3);

            if (!string.IsNullOrWhiteSpace(link1))
            {
                try
                {
                    using var stream = await _httpClient.GetStreamAsync(link1);
                    // A copy, as an image from a stream needs that stream open as long as it lives.
                    using var image = Image.FromStream(stream);
                    sponsorPictureBox.Image = new Bitmap(image);
                    // Widening to 1340 uncovers the picture box, which sits past the 1070 edge,
                    // only after its image has been set.
                    this.Size = new Size(1340, 625);
                }
                catch (Exception ex)
                {
                    // Any failure in the download or the image decoding keeps the narrow window
                    // and reports the message.
                    this.Size = new Size(1070, 625);
                    MessageBox.Show("Sponsor görseli yüklenemedi: " + ex.Message);
                }
            }
            else
            {
                this.Size = new Size(1070, 625);
            }

            // Hover handlers are attached after the awaited download, so they take effect only
            // once the sponsor fetch has finished or failed.
            discordlogo.MouseEnter += discordlogo_MouseEnter;
            youtubelogo.MouseEnter += youtubelogo_MouseEnter;
            youtubelogo.MouseLeave += youtubelogo_MouseLeave;
            sitelogo.MouseEnter += sitelogo_MouseEnter;
            altkaplama.MouseEnter += altkaplama_MouseEnter;
            steamButton.MouseEnter += steamButton_MouseEnter;
            steamButton.MouseLeave += steamButton_MouseLeave;
            epicButton.MouseEnter += epicButton_MouseEnter;
            epicButton.MouseLeave += epicButton_MouseLeave;
            gamepassButton.MouseEnter += gamepassButton_MouseEnter;
            gamepassButton.MouseLeave += gamepassButton_MouseLeave;
            // The folder box starts at the process working directory, which InstallPatch searches
            // unless the user picks another folder.
            dosyakonumu.Text = Directory.GetCurrentDirectory();
        }

        private bool oyunKontrol(string fileName, string exe, int dosyaBoyutu)
        {
            // Returns the first file named exe under fileName at any depth and accepts it only if
            // it is at least dosyaBoyutu bytes long. Example: a 500000-byte match against 583680
            // gives false, the same result as no match, so callers cannot tell the two apart. A
            // folder that does not exist makes GetFiles throw, and the button handler's catch
            // reports it.
            string? path = Directory.GetFiles(fileName, exe, SearchOption.AllDirectories).FirstOrDefault();
            if (string.IsNullOrEmpty(path))
            {
                boyut = false;
                return false;
            }

            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Length < dosyaBoyutu)
            {
                if (boyut) boyut = true;
                return false;
            }

            return true;
        }

        private void altaalmabutonresmi_Click(object sender, EventArgs e)
        {
            // Takes the place of the title-bar button, since the form has no border or control
            // box.
            this.WindowState = FormWindowState.Minimized;
        }

        private void kapatmabutonresmi_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Folder picker; the chosen path replaces the text that InstallPatch reads. Cancelling
        /// leaves the box unchanged.
        /// </summary>
        private void dosyaseç_Click(object sender, EventArgs e)
        {
            using CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
            commonOpenFileDialog.IsFolderPicker = true;
            commonOpenFileDialog.EnsureFileExists = true;
            if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                this.dosyakonumu.Text = commonOpenFileDialog.FileName;
            }
        }

        private async void steamButton_Click(object sender, EventArgs e)
        {
            string exeIsmi = "PCBS2.exe";
            int exeBoyut = 583680;
            try
            {
                // Passes the box text as the game root, together with a fixed data folder name,
                // executable name and minimum size.
                await InstallPatch(dosyakonumu.Text, "PCBS2_Data", exeIsmi, exeBoyut, ReplaceList);
            }
            catch (Exception ex)
            {
                // What fails outside InstallPatch's per-file try, such as a missing game folder,
                // is reported here.
                MessageBox.Show("Hata: " + ex.Message, "Solmevo Çeviri");
                progressBar1.Visible = false;
            }
        }

        private async void epicButton_Click(object sender, EventArgs e)
        {
            string exeIsmi = "PCBS2.exe";
            int exeBoyut = 583680;
            try
            {
                // Runs exactly the same install as steamButton_Click, with the same arguments.
                await InstallPatch(dosyakonumu.Text, "PCBS2_Data", exeIsmi, exeBoyut, ReplaceList);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hata: " + ex.Message, "Solmevo Çeviri");
                progressBar1.Visible = false;
            }
        }

        private void gamepassButton_Click(object sender, EventArgs e)
        {
            // Shows a notice only; this button never starts an install.
            MessageBox.Show("Türkçe yama bu platform için uyumlu değil veya oyun bu platformda bulunmuyor.", "Solmevo Çeviri");
        }

        private async Task<string> GetLinks(string rawUrl, int lineNumber)
        {
            try
            {
                using var stream = await _httpClient.GetStreamAsync(rawUrl);
                using StreamReader reader = new StreamReader(stream);

                // The loop runs up to and including lineNumber, so its last read is the wanted
                // line; earlier lines are read only to skip them.
                for (int i = 0; i <= lineNumber; i++)
                {
                    string? line = await reader.ReadLineAsync();
                    if (line == null) return null;
                    if (i == lineNumber)
                        return line;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Link çekme hatası: " + ex.Message);
            }

            return null;
        }

        private static bool IsWebLink(string link)
        {
            // Accepts only absolute http or https addresses, so a line holding a file path or any
            // other scheme is never passed to the shell.
            return Uri.TryCreate(link, UriKind.Absolute, out Uri uri) &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Applies every entry in list to the files under gameRootDir/dataDirName and reports
        /// progress from 0 to 100. Each early stop shows a message and hides the bar, which also
        /// lets a new install start past the guard. hasCatalog rewrites the catalog first;
        /// isBase64Encoded reads each embedded payload as Base64 text.
        /// </summary>
        private async Task InstallPatch(string gameRootDir, string dataDirName, string exeIsmi, int exeBoyut, AssetReplaceInfo[] list, bool hasCatalog = false, bool isBase64Encoded = false)
        {
            // The bar shows for as long as an install runs, and AdvanceProgress pumps messages, so a
            // click meanwhile is ignored instead of starting a second install inside the first.
            if (progressBar1.Visible) return;
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;

            AdvanceProgress(0);

            // The executable check searches dosyakonumu.Text rather than gameRootDir; the button
            // handlers pass that same text as gameRootDir.
            if (!oyunKontrol(dosyakonumu.Text, exeIsmi, exeBoyut))
            {
                MessageBox.Show("Oyun bulunamadı!", "Solmevo Çeviri");
                progressBar1.Visible = false;
                return;
            }

            // This modal box blocks until it is dismissed, and patching begins only after that.
            MessageBox.Show("Türkçe yama, Tamam butonuna tıklandıktan en geç 1 - 2 dakika içerisinde kurulacaktır, lütfen \"Türkçe Yama Kuruldu\" yazısını görene kadar bekleyin. İyi oyunlar.", "Solmevo Çeviri");

            if (hasCatalog)
            {
                string dataFolderPath = Path.Combine(gameRootDir, dataDirName);
                // The relative catalog path uses backslash separators, so it follows Windows path
                // rules.
                string catalogPath = Path.Combine(dataFolderPath, @"StreamingAssets\aa\catalog.json");

                catalogUpdater(catalogPath);
            }

            // One manager serves all groups; the finally block below unloads everything it loaded.
            var am = new AssetsManager();
            AdvanceProgress(20);

            // The class package is embedded in this assembly. Without it no asset fields can be
            // read, so the install stops.
            using var classStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor.classdata.tpk");
            if (classStream == null)
            {
                MessageBox.Show("classdata.tpk bulunamadı!", "Solmevo Çeviri");
                progressBar1.Visible = false;
                return;
            }
            am.LoadClassPackage(classStream);
            AdvanceProgress(40);

            // Entries that share a target file and bundle are grouped, so each file is loaded,
            // edited and written once however many assets it receives.
            var groups = list.GroupBy(x => new { x.ResourcesFile, x.Unity3DBundle }).ToArray();
            string managedDir = Path.Combine(gameRootDir, dataDirName);
            // Files are later found by name alone, so a name that exists in several subfolders
            // resolves to the first path enumerated.
            BuildFileIndex(managedDir);
            // rawCache keys payloads by data file name, ignoring case, so entries that share one
            // .dat read it once. loadedUnity does the same for class databases, which are loaded
            // once per engine version found in the file metadata.
            var rawCache = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            var loadedUnity = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            try
            {
                // Math.Max keeps the division valid for an empty list; the loop then runs zero
                // times and the install still reports success.
                int totalItems = Math.Max(1, groups.Length);
                int doneItems = 0;

                foreach (var group in groups)
                {
                    try
                    {
                        // Worked example with one group: baseProgress is 40, and the later steps
                        // give 50, 60 and 65. afterItem then gives 20 + 60 = 80. AdvanceProgress
                        // never lowers the bar, so a capped or smaller value leaves the bar where
                        // it is.
                        int baseProgress = 40 + (int)Math.Round((double)doneItems / totalItems * 60);
                        AdvanceProgress(Math.Min(baseProgress, 60));

                        // A non-empty bundle name means the target assets file lives inside that
                        // bundle. Otherwise ResourcesFile is a loose file in the data folder.
                        if (!string.IsNullOrEmpty(group.Key.Unity3DBundle))
                        {
                            string? uPath = FindFileFromIndex(group.Key.Unity3DBundle);
                            if (uPath == null)
                            {
                                MessageBox.Show(".bundle bulunamadı => " + group.Key.Unity3DBundle, "Solmevo Çeviri");
                                progressBar1.Visible = false;
                                return;
                            }

                            var uInst = am.LoadBundleFile(uPath);
                            var uFile = uInst.file;
                            string[] uNames = uFile.GetAllFileNames().ToArray();

                            // The inner file matches by full internal name or by its last path
                            // segment, ignoring case, so a ResourcesFile given without a folder
                            // still matches.
                            int idx = Array.FindIndex(uNames, n =>
                                string.Equals(n, group.Key.ResourcesFile, StringComparison.OrdinalIgnoreCase) ||
                                string.Equals(Path.GetFileName(n), group.Key.ResourcesFile, StringComparison.OrdinalIgnoreCase));

                            // A missing inner file skips only this group, whereas a missing bundle
                            // stops the whole install.
                            if (idx < 0)
                            {
                                MessageBox.Show($"Bundle içinde '{group.Key.ResourcesFile}' bulunamadı (Bundle: {group.Key.Unity3DBundle}).", "Solmevo Çeviri");
                                uInst.file.Close();
                                doneItems++;
                                continue;
                            }

                            var afInst = am.LoadAssetsFileFromBundle(uInst, idx, true);
                            // The version comes from this inner file's metadata, with an empty
                            // string when none is recorded.
                            string uVer = afInst.file.Metadata.UnityVersion ?? "";

                            if (!loadedUnity.Contains(uVer))
                            {
                                am.LoadClassDatabaseFromPackage(uVer);
                                loadedUnity.Add(uVer);
                            }

                            AdvanceProgress(Math.Min(baseProgress + 10, 85));

                            foreach (var rep in group)
                            {
                                string pathIdText = "";
                                // With isReqPathID, the fixed path ID text sends FindByNameScan
                                // down its direct lookup. Without it both strings stay empty and
                                // the lookup goes by name.
                                if (rep.isReqPathID)
                                {
                                    pathIdText = "75662";
                                }

                                if (!rawCache.TryGetValue(rep.RawDatFile, out var data))
                                {
                                    // Payloads are embedded resources named "DaldaDor." plus the
                                    // data file name. A missing one ends the install at once, and
                                    // the replacements set so far for this group are never
                                    // written.
                                    using var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor." + rep.RawDatFile);
                                    if (s == null)
                                    {
                                        MessageBox.Show("Embedded Resource bulunamadı. EName => " + rep.AssetName, "Solmevo Çeviri");
                                        progressBar1.Visible = false;
                                        return;
                                    }

                                    using var ms = new MemoryStream();
                                    s.CopyTo(ms);
                                    var raw = ms.ToArray();
                                    // In Base64 mode the resource bytes are read as UTF-8 text,
                                    // trimmed and decoded. Invalid text throws and lands in the
                                    // group's catch.
                                    if (isBase64Encoded)
                                    {
                                        string b64 = Encoding.UTF8.GetString(raw);
                                        data = Convert.FromBase64String(b64.Trim());
                                    }
                                    else
                                    {
                                        data = raw;
                                    }

                                    rawCache[rep.RawDatFile] = data;
                                }

                                AssetFileInfo? info = null;
                                if (rep.isReqPathID)
                                {
                                    info = FindByNameScan(am, afInst, new[] { rep.AssetName }, pathIdText, rep.AssetName);
                                }
                                else
                                {
                                    info = FindByNameScan(am, afInst, new[] { rep.AssetName }, "", "");
                                }

                                // An asset that is not found is reported and skipped; the other
                                // replacements in the group are still written.
                                if (info == null)
                                {
                                    MessageBox.Show($"{rep.AssetName} bulunamadı (Bundle: {rep.Unity3DBundle} -> {rep.ResourcesFile}).", "Solmevo Çeviri");
                                    continue;
                                }

                                // Setting Replacer only marks the asset; its bytes change in the
                                // output when the file is written below.
                                info.Replacer = new ContentReplacerFromBuffer(data);
                            }

                            AdvanceProgress(Math.Min(baseProgress + 20, 90));
                            // The edited inner file is attached to its directory entry, so the
                            // bundle write emits it in place of the original.
                            uFile.BlockAndDirInfo.DirectoryInfos[idx].SetNewData(afInst.file);

                            // The bundle is first written to a temporary file in the data folder,
                            // because the source bundle is still open for reading during the
                            // write. Both files are closed before the copy so the original can be
                            // overwritten.
                            string tmpPath = Path.Combine(managedDir, group.Key.Unity3DBundle + "_Solmevo.uncompressed");
                            using (var writer = new AssetsFileWriter(tmpPath))
                            {
                                uFile.Write(writer, 0);
                            }

                            afInst.file.Close();
                            uInst.file.Close();

                            AdvanceProgress(Math.Min(baseProgress + 25, 95));
                            // The copy overwrites the original in place, and the temporary file is
                            // then removed.
                            File.Copy(tmpPath, uPath, true);
                            File.Delete(tmpPath);
                        }
                        else
                        {
                            // Loose files follow the same steps as bundles, except that the assets
                            // file itself is written out.
                            string? rPath = FindFileFromIndex(group.Key.ResourcesFile);
                            if (rPath == null)
                            {
                                MessageBox.Show(group.Key.ResourcesFile + " bulunamadı.", "Solmevo Çeviri");
                                progressBar1.Visible = false;
                                return;
                            }

                            var afInst = am.LoadAssetsFile(rPath, true);
                            string rVer = afInst.file.Metadata.UnityVersion ?? "";

                            if (!loadedUnity.Contains(rVer))
                            {
                                am.LoadClassDatabaseFromPackage(rVer);
                                loadedUnity.Add(rVer);
                            }

                            AdvanceProgress(Math.Min(baseProgress + 10, 85));

                            foreach (var rep in group)
                            {
                                string pathIdText = "";
                                if (rep.isReqPathID)
                                {
                                    pathIdText = "75662";
                                }

                                if (!rawCache.TryGetValue(rep.RawDatFile, out var data))
                                {
                                    using var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor." + rep.RawDatFile);
                                    if (s == null)
                                    {
                                        MessageBox.Show("Embedded Resource bulunamadı. E_Name => " + rep.AssetName, "Solmevo Çeviri");
                                        progressBar1.Visible = false;
                                        return;
                                    }

                                    using var ms = new MemoryStream();
                                    s.CopyTo(ms);
                                    var raw = ms.ToArray();
                                    if (isBase64Encoded)
                                    {
                                        string b64 = Encoding.UTF8.GetString(raw);
                                        data = Convert.FromBase64String(b64.Trim());
                                    }
                                    else
                                    {
                                        data = raw;
                                    }

                                    rawCache[rep.RawDatFile] = data;
                                }

                                AssetFileInfo? info = null;
                                if (rep.isReqPathID)
                                {
                                    info = FindByNameScan(am, afInst, new[] { rep.AssetName }, pathIdText, rep.AssetName);
                                }
                                else
                                {
                                    info = FindByNameScan(am, afInst, new[] { rep.AssetName }, "", "");
                                }

                                if (info == null)
                                {
                                    MessageBox.Show($"{rep.AssetName} bulunamadı (Resource => {rep.ResourcesFile})", "Solmevo Çeviri");
                                    continue;
                                }

                                info.Replacer = new ContentReplacerFromBuffer(data);


                            }

                            AdvanceProgress(Math.Min(baseProgress + 20, 90));
                            // The temporary file sits next to the target with an extra suffix and
                            // replaces the target once the source is closed.
                            string tmpPath = rPath + ".Solmevo";
                            using (var writer = new AssetsFileWriter(tmpPath))
                            {
                                afInst.file.Write(writer, 0);
                            }

                            afInst.file.Close();

                            AdvanceProgress(Math.Min(baseProgress + 25, 95));
                            File.Copy(tmpPath, rPath, true);
                            File.Delete(tmpPath);
                        }

                        doneItems++;
                        // afterItem starts from 20 rather than 40; a result below the current
                        // value leaves the bar unchanged.
                        int afterItem = 20 + (int)Math.Round((double)doneItems / totalItems * 60);
                        AdvanceProgress(Math.Min(afterItem, 95));
                    }
                    catch (Exception ex)
                    {
                        // An exception in any group stops the whole install and names that group's
                        // ResourcesFile. Groups already written stay patched.
                        MessageBox.Show("Hata: " + group.Key.ResourcesFile + "\r\n" + ex.Message, "Solmevo Çeviri");
                        progressBar1.Visible = false;
                        return;
                    }
                }
            }
            finally
            {
                // Runs on every exit from the loop, early returns included, so everything the
                // manager opened is unloaded. A forced collection, with finalizers awaited,
                // follows.
                am.UnloadAll(false);
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }

            // Reached only when every group completes, even if some assets inside were skipped
            // with a message.
            AdvanceProgress(100);
            MessageBox.Show("Türkçe yama kuruldu!", "Solmevo Çeviri");
            // Blocks the UI thread for 750 ms before the follow-up links are fetched.
            System.Threading.Thread.Sleep(750);

            string? link1 = await GetLinks(linkUrl, 5);
            if (!string.IsNullOrEmpty(link1) && IsWebLink(link1))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link1,
                    UseShellExecute = true
                });

            }

            string? link2 = await GetLinks(linkUrl, 6);
            if (!string.IsNullOrEmpty(link2) && IsWebLink(link2))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link2,
                    UseShellExecute = true
                });

            }

            string? link3 = await GetLinks(linkUrl, 7);
            if (!string.IsNullOrEmpty(link3) && IsWebLink(link3))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link3,
                    UseShellExecute = true
                });

            }
            // The bar is hidden only here, after the links, so the re-entry guard holds until the
            // whole sequence ends.
            progressBar1.Visible = false;

           

        }

        private void AdvanceProgress(int v)
        {
            // Clamps v into the bar's range and never moves the bar backwards. With Value at 65, a
            // call with 40 keeps 65, and 120 becomes 100.
            v = Math.Max(progressBar1.Minimum, Math.Min(v, progressBar1.Maximum));
            if (v < progressBar1.Value) v = progressBar1.Value;
            progressBar1.Value = v;
            progressBar1.Refresh();
            // Refresh and DoEvents repaint at once and process pending messages. This keeps the
            // window responsive during the synchronous asset work, and it is why a repeat click
            // can reach InstallPatch and needs its guard.
            Application.DoEvents();
        }

        /// <summary>
        /// When pathIdText parses as a number, the asset is looked up directly by that path ID.
        /// Otherwise it is found by m_Name in a per-file name map.
        /// </summary>
        private static AssetFileInfo? FindByNameScan(AssetsManager am, AssetsFileInstance inst, IEnumerable<string> names, string pathIdText, string expectedName)
        {
            // Direct path ID lookup: a missing ID gives null, and so does an error while reading
            // the asset's fields.
            if (!string.IsNullOrEmpty(pathIdText) && long.TryParse(pathIdText, out long pathId))
            {
                var infoId = inst.file.GetAssetInfo(pathId);
                if (infoId == null)
                {
                    return null;
                }
                try
                {
                    var baseId = am.GetBaseField(inst, infoId);
                    // The check accepts the plain name or the name with .asset appended. The
                    // method returns infoId after it whether or not the name matched.
                    if (HasField(baseId, "m_Name"))
                    {
                        string assetName = Normalize(baseId["m_Name"].AsString);
                        string expected = Normalize(expectedName);
                        if (string.Equals(assetName, expected, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(assetName + ".asset", expected, StringComparison.OrdinalIgnoreCase))
                        {
                            return infoId;
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                return infoId;
            }

            // GetOrCreateValue adds an empty map on first use. The map is filled only while it is
            // empty, so a file with no named asset of these classes is rescanned on every call.
            var map = _nameCache.GetOrCreateValue(inst);
            if (map.Count == 0)
            {
                // Only these four asset classes are indexed; assets of other classes cannot be
                // found by name.
                var types = new[]
                {
                    AssetClassID.TextAsset,
                    AssetClassID.MonoBehaviour,
                    AssetClassID.Font,
                    AssetClassID.Texture2D
                };
                foreach (var t in types)
                {
                    foreach (var info in inst.file.GetAssetsOfType(t))
                    {
                        try
                        {
                            var baseField = am.GetBaseField(inst, info);
                            if (!HasField(baseField, "m_Name"))
                            {
                                continue;
                            }
                            // Each asset is stored under its normalized name and under that name
                            // plus .asset. The first asset to claim a key keeps it, so later
                            // duplicates are ignored.
                            string n = Normalize(baseField["m_Name"].AsString);
                            if (!string.IsNullOrEmpty(n) && !map.ContainsKey(n))
                            {
                                map[n] = info;
                            }
                            string withAsset = n + ".asset";
                            if (!string.IsNullOrEmpty(n) && !map.ContainsKey(withAsset))
                            {
                                map[withAsset] = info;
                            }
                        }
                        catch (Exception)
                        {
                            // An asset whose fields cannot be read is skipped, and the scan goes
                            // on.
                            continue;
                        }
                    }
                }
            }

            var keys = map.Keys.OrderBy(k => k).ToList();

            // Writes the sorted key list to test.txt in the working directory on every call that
            // reaches this point.
            File.WriteAllLines("test.txt", keys);

            // Requested names are normalized the same way as the keys. Lookups still use the map's
            // default comparer, which is case-sensitive. The first candidate found wins, and an
            // empty name list gives null.
            var candidates = new HashSet<string>(names.Select(Normalize), StringComparer.OrdinalIgnoreCase);
            if (candidates.Count == 0)
            {
                return null;
            }
            foreach (var name in candidates)
            {
                if (map.TryGetValue(name, out var foundInfo))
                {
                    return foundInfo;
                }
            }
            return null;
        }

        private void BuildFileIndex(string rootDir)
        {
            // Replaces any earlier index. Each file name, ignoring case, maps to the first full
            // path enumerated under rootDir at any depth.
            fileIndex = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (var f in Directory.EnumerateFiles(rootDir, "*", SearchOption.AllDirectories))
            {
                string name = Path.GetFileName(f);
                if (!fileIndex.ContainsKey(name))
                    fileIndex[name] = f;
            }
        }

        private string? FindFileFromIndex(string fileName)
        {
            // Gives null when no index has been built yet or the name is absent; matching is by
            // file name only.
            if (fileIndex != null && fileIndex.TryGetValue(fileName, out var fullPath))
                return fullPath;
            return null;
        }

        /// <summary>
        /// Set by BuildFileIndex during each install and read by FindFileFromIndex; null until the
        /// first install.
        /// </summary>
        private Dictionary<string, string> fileIndex;

        private static bool HasField(AssetTypeValueField root, string name)
        {
            // Probes for a field by indexing it and treating any exception as absence.
            try
            {
                var _ = root[name];
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string Normalize(string s)
        {
            // Null becomes empty, backslashes become slashes, whitespace is trimmed and a leading
            // Assets/Resources/ is removed, ignoring case. Example: "Assets\Resources\Lang "
            // becomes "Assets/Resources/Lang" and then "Lang".
            if (s == null) return string.Empty;
            s = s.Replace('\\', '/').Trim();
            if (s.StartsWith("Assets/Resources/", StringComparison.OrdinalIgnoreCase))
                s = s.Substring("Assets/Resources/".Length);
            return s;
        }

        private void discordlogo_MouseEnter(object sender, EventArgs e)
        {

            // Grows the logo by 2 pixels on hover. discordlogo has no MouseLeave handler;
            // altkaplama_MouseEnter shrinks it back to 48 when the pointer returns to the panel.
            discordlogo.Size = new System.Drawing.Size(50, 50);

        }

        private void youtubelogo_MouseEnter(object sender, EventArgs e)
        {
            youtubelogo.Size = new System.Drawing.Size(50, 50);
        }

        private void youtubelogo_MouseLeave(object sender, EventArgs e)
        {
            youtubelogo.Size = new System.Drawing.Size(48, 48);
        }

        private void sitelogo_MouseEnter(object sender, EventArgs e)
        {
            sitelogo.Size = new System.Drawing.Size(50, 50);
        }

        private void altkaplama_MouseEnter(object sender, EventArgs e)
        {
            // Restores the two logos that lack their own MouseLeave handlers once the pointer is
            // over the panel background.
            discordlogo.Size = new System.Drawing.Size(48, 48);
            sitelogo.Size = new System.Drawing.Size(48, 48);
        }

        private void steamButton_MouseEnter(object sender, EventArgs e)
        {
            // Hover shows a 1-pixel border and hides the text by making it transparent. Leaving
            // removes the border and sets the text to Gray, not the LightGray the designer sets at
            // start. epicButton and gamepassButton repeat the same pair of handlers.
            steamButton.FlatAppearance.BorderSize = 1;
            steamButton.ForeColor = Color.Transparent;

        }

        private void steamButton_MouseLeave(object sender, EventArgs e)
        {
            steamButton.FlatAppearance.BorderSize = 0;
            steamButton.ForeColor = Color.Gray;
        }

        private void epicButton_MouseEnter(object sender, EventArgs e)
        {
            epicButton.FlatAppearance.BorderSize = 1;
            epicButton.ForeColor = Color.Transparent;
        }

        private void epicButton_MouseLeave(object sender, EventArgs e)
        {
            epicButton.FlatAppearance.BorderSize = 0;
            epicButton.ForeColor = Color.Gray;
        }

        private void gamepassButton_MouseEnter(object sender, EventArgs e)
        {
            gamepassButton.FlatAppearance.BorderSize = 1;
            gamepassButton.ForeColor = Color.Transparent;
        }

        private void gamepassButton_MouseLeave(object sender, EventArgs e)
        {
            gamepassButton.FlatAppearance.BorderSize = 0;
            gamepassButton.ForeColor = Color.Gray;
        }
        
        private async void discordlogo_Click(object sender, EventArgs e)
        {
            string? link = await GetLinks(linkUrl, 0);

            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link,
                    UseShellExecute = true
                });
            }
        }

        private async void youtubelogo_Click(object sender, EventArgs e)
        {
            string? link = await GetLinks(linkUrl, 1);

            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link,
                    UseShellExecute = true
                });
            }
        }

        private async void sitelogo_Click(object sender, EventArgs e)
        {

            string? link = await GetLinks(linkUrl, 2);

            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link,
                    UseShellExecute = true
                });
            }
        }

        private async void sponsorPictureBox_Click(object sender, EventArgs e)
        {

            string? link = await GetLinks(linkUrl, 4);

            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = link,
                    UseShellExecute = true
                });
            }
        }

        private static void catalogUpdater(string path)
        {
            // Sets every m_Crc value inside m_ExtraDataString to 0. That field holds Base64 of
            // UTF-16LE text, and the digits are overwritten in place without changing the byte
            // length, so nothing after a value moves. Returns without writing when the field is
            // missing or empty.
            string json = File.ReadAllText(path);
            var root = JObject.Parse(json);

            var extraData = root["m_ExtraDataString"]?.ToString();
            if (string.IsNullOrEmpty(extraData))
                return;

            byte[] decoded = Convert.FromBase64String(extraData);

            // Encoding.Unicode is UTF-16 little-endian, so every character, including digits and
            // spaces, takes two bytes with the ASCII code first.
            ReadOnlySpan<byte> target = Encoding.Unicode.GetBytes("\"m_Crc\":");
            ReadOnlySpan<byte> newValueBytes = Encoding.Unicode.GetBytes("0");
            ReadOnlySpan<byte> space = Encoding.Unicode.GetBytes(" ");

            // dataSpan is a view over decoded, not a copy. totalShift records how far its start
            // has moved, which turns a span offset into an index in decoded.
            Span<byte> dataSpan = decoded;
            int length = 0;
            int totalShift = 0;
            while (true)
            {
                int index = dataSpan.IndexOf(target);
                if (index == -1)
                {
                    break;
                }

                length++;
                var start = index + target.Length;
                // Spaces between the colon and the value are skipped two bytes at a time.
                while (start + 1 < dataSpan.Length && dataSpan.Slice(start, 2).SequenceEqual(space))
                {
                    start += 2;
                }

                int valueEnd = start;
                // A digit is an ASCII digit byte followed by a zero byte; the run ends at the
                // first other character or at the end of the data.
                while (valueEnd + 1 < dataSpan.Length && dataSpan[valueEnd] >= '0' && dataSpan[valueEnd] <= '9' && dataSpan[valueEnd + 1] == 0)
                {
                    valueEnd += 2;
                }

                // Example: "m_Crc":123 becomes "m_Crc":0 followed by two spaces, because the first
                // digit turns into 0 and each later digit into a space. With no digits after the
                // key, nothing is written.
                if (valueEnd > start)
                {
                    int writeStart = totalShift + start;

                    decoded[writeStart] = newValueBytes[0];
                    decoded[writeStart + 1] = newValueBytes[1];

                    for (int j = writeStart + 2; j < totalShift + valueEnd; j += 2)
                    {
                        decoded[j] = space[0];
                        decoded[j + 1] = space[1];
                    }
                }

                // The next search starts right after this key, so each occurrence is handled once
                // and the loop ends when none is left.
                var shift = index + target.Length;
                totalShift += shift;
                dataSpan = dataSpan.Slice(shift);

            }

            string base64 = Convert.ToBase64String(decoded);
            root["m_ExtraDataString"] = base64;

            // The JSON is written back unindented over the original file.
            File.WriteAllText(path, root.ToString(Newtonsoft.Json.Formatting.None));
        }

    }
}
