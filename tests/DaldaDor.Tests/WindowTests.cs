/*
 * Tests the main window: startup with and without a reachable link list, the minimise and close
 * pictures, dragging with the left button, the Game Pass button and the folder picker. Each test
 * runs inside UiSession. Mouse input is raised by calling the form's protected handlers through
 * reflection.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DaldaDor.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartWithoutLinkListShowsSplashThenNarrowWindow()
        {
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                // With the list unreachable, exactly one dialog is expected at startup.
                ui.PumpUntil(() => ui.Messages.Count == 1);
                Assert.StartsWith("Link çekme hatası", ui.Messages[0]);
                Assert.Equal("PC Building Simulator 2 Türkçe Yama V3", ui.Form.Text);
                // Without the list the window stays 1070 wide; with it the next test expects 1340.
                Assert.Equal(1070, ui.Form.Width);
                // The folder box defaults to the current directory.
                Assert.Equal(Directory.GetCurrentDirectory(), ui.Get<TextBox>("dosyakonumu").Text);
                // Form2 is still among the open forms but hidden by this point.
                Assert.False(Application.OpenForms.OfType<Form2>().Single().Visible);
            });
        }

        [Fact]
        public void StartWithLinkListShowsSponsorImage()
        {
            using var host = new LinkHost();
            // Line index 3 holds the image address, served by the same host.
            host.Lines = new[] { "a", "b", "c", host.ImageUrl };
            UiSession.Run(host.Url, ui =>
            {
                // The width reaching 1340 signals that the list was loaded.
                ui.PumpUntil(() => ui.Form.Width == 1340);
                Assert.NotNull(ui.Get<PictureBox>("sponsorPictureBox").Image);
                Assert.Empty(ui.Messages);
            });
        }

        [Fact]
        public void MinimiseAndCloseButtons()
        {
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                ui.Click("altaalmabutonresmi");
                // Without a window manager X keeps the window shown, so Mono's record of the
                // state that the form asked for is read.
                Assert.Equal(FormWindowState.Minimized, typeof(Form).GetField("window_state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui.Form));
                ui.Click("kapatmabutonresmi");
                // Either a disposed form or a merely hidden one passes.
                Assert.True(ui.Form.IsDisposed || !ui.Form.Visible);
            });
        }

        [Fact]
        public void LeftButtonDragMovesWindowByMouseOffset()
        {
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                var start = ui.Form.Location;
                // Worked case: press at (10,10), move to (30,25) with the left button held, and
                // the window moves by (20,15) from its start.
                Mouse(ui.Form, "OnMouseDown", MouseButtons.Left, 10, 10);
                Mouse(ui.Form, "OnMouseMove", MouseButtons.Left, 30, 25);
                Assert.Equal(new Point(start.X + 20, start.Y + 15), ui.Form.Location);
                // After release, a move with no button held leaves the window where the drag put
                // it.
                Mouse(ui.Form, "OnMouseUp", MouseButtons.Left, 10, 10);
                Mouse(ui.Form, "OnMouseMove", MouseButtons.None, 50, 50);
                Assert.Equal(new Point(start.X + 20, start.Y + 15), ui.Form.Location);
            });
        }

        [Fact]
        public void GamePassButtonSaysPlatformIsNotSupported()
        {
            UiSession.Run(LinkHost.Unreachable, ui =>
            {
                ui.Messages.Clear();
                // No pumping is needed: the message box is modal, and the timer answers it inside
                // its own loop before PerformClick returns.
                ui.Get<Button>("gamepassButton").PerformClick();
                Assert.Equal(new[] { "Türkçe yama bu platform için uyumlu değil veya oyun bu platformda bulunmuyor." }, ui.Messages);
            });
        }

        [Fact]
        public void FolderPickerFillsTheFolderBox()
        {
            string before = Directory.GetCurrentDirectory();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                UiSession.Run(LinkHost.Unreachable, ui =>
                {
                    // Set inside the body, on the UI thread. The test expects the picker, answered
                    // with OK, to return this directory.
                    Directory.SetCurrentDirectory(folder);
                    ui.Click("dosyaseç");
                    Assert.Equal(folder, ui.Get<TextBox>("dosyakonumu").Text);
                });
            }
            finally
            {
                // The current directory is process-wide, so it is restored for the tests that
                // follow.
                Directory.SetCurrentDirectory(before);
                Directory.Delete(folder);
            }
        }

        private static void Mouse(Form form, string method, MouseButtons button, int x, int y)
        {
            // Each event is a single click with zero wheel delta, at client coordinates x, y.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }
    }
}
