// Stand-in for CommonOpenFileDialog of the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs),
// which no registry here serves and which runs on Windows only. It has just the members that
// DaldaDor calls: as a folder picker it shows WinForms' FolderBrowserDialog, opened at the working
// directory, and hands back the folder chosen there.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog : IDisposable
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();

        public bool IsFolderPicker { get; set; }

        public bool EnsureFileExists { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (!IsFolderPicker)
                throw new NotSupportedException("This stand-in only picks folders.");

            dialog.SelectedPath = Directory.GetCurrentDirectory();
            if (dialog.ShowDialog() != DialogResult.OK)
                return CommonFileDialogResult.Cancel;

            FileName = dialog.SelectedPath;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }
}
