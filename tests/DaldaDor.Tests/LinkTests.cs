/*
 * Tests the link list that Form1 fetches. GetLinks is called through reflection with a line index,
 * IsWebLink's scheme check is tried on several addresses, and clicks on the link pictures are
 * checked to open their own line. Each test serves its list through LinkHost and runs on
 * UiSession's UI thread.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DaldaDor.Tests
{
    public class LinkTests
    {
        [Fact]
        public void GetLinksReturnsTheLineOrNullPastTheEnd()
        {
            // Eight lines with indexes 0 to 7, so index 8 is the first one past the end.
            using var host = new LinkHost { Lines = Enumerable.Range(0, 8).Select(i => "line " + i).ToArray() };
            UiSession.Run(host.Url, ui =>
            {
                ui.Messages.Clear();
                Assert.Equal("line 7", Await(ui, (Task<string>)ui.Call("GetLinks", host.Url, 7)));
                Assert.Null(Await(ui, (Task<string>)ui.Call("GetLinks", host.Url, 8)));
                // Neither lookup may show a dialog, not even the one past the end.
                Assert.Empty(ui.Messages);
            });
        }

        [Fact]
        public void OnlyHttpAndHttpsAreWebLinks()
        {
            var isWebLink = typeof(Form1).GetMethod("IsWebLink", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.True((bool)isWebLink.Invoke(null, new object[] { "http://solmevo.example/" }));
            Assert.True((bool)isWebLink.Invoke(null, new object[] { "https://solmevo.example/" }));
            Assert.False((bool)isWebLink.Invoke(null, new object[] { "file:///etc/passwd" }));
            Assert.False((bool)isWebLink.Invoke(null, new object[] { "mailto:a@solmevo.example" }));
            Assert.False((bool)isWebLink.Invoke(null, new object[] { "solmevo.example/page" }));
        }

        /// <summary>
        /// Each picture opens its own line of the list. Mono cannot hand a URL to a browser and
        /// throws instead, so that throw shows which clicks reached a web link.
        /// </summary>
        [Fact]
        public void LinkPicturesOpenTheirOwnLine()
        {
            using var host = new LinkHost();
            UiSession.Run(host.Url, ui =>
            {
                var pictures = new[] { ("discordlogo", 0), ("youtubelogo", 1), ("sitelogo", 2), ("sponsorPictureBox", 4) };
                foreach (var (picture, line) in pictures)
                {
                    // Only the expected line holds a web address and the rest hold "-", so a click
                    // that read any other line would reach no link.
                    host.Lines = Enumerable.Range(0, 8).Select(i => i == line ? "https://solmevo.example/" + picture : "-").ToArray();
                    // The count is taken before the click, so only an error raised by this click
                    // ends the wait.
                    int errors = ui.Errors.Count;
                    ui.Click(picture);
                    ui.PumpUntil(() => ui.Errors.Count > errors);
                    Assert.IsType<Win32Exception>(ui.Errors.Last());
                }
            });
        }

        private static string Await(UiSession ui, Task<string> task)
        {
            // The task's continuations are posted to this same thread, so the wait has to pump
            // messages. Blocking on Result first would never let them run.
            ui.PumpUntil(() => task.IsCompleted);
            return task.Result;
        }
    }
}
