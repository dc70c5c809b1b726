/*
 * Runs every test body on one long-lived STA thread with a live Form1 and answers the modal
 * dialogs the form opens. Run queues the body onto that thread and installs RecordingContext so
 * that failures in async handlers land in Errors. It also starts a timer that calls AnswerDialogs
 * and shows the form, then runs the body once the folder box is filled. Tests reach the form's
 * private members through reflection and wait with PumpUntil, which keeps messages flowing.
 * Afterwards all open forms are disposed and any failure is rethrown on the caller's thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldaDor.Tests
{
    /// <summary>
    /// Runs a test on the UI thread with Form1 as the program creates it. A WinForms
    /// Timer answers the modal windows that the program opens (message boxes and the folder
    /// picker) by pressing their OK button, and records what they said.
    /// </summary>
    public sealed class UiSession
    {
        /// <summary>
        /// Set on the UI thread once Form1 is built, before the body runs.
        /// </summary>
        public Form1 Form { get; private set; }
        /// <summary>
        /// The text of each answered dialog, in order. Tests clear it before acting.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();
        /// <summary>
        /// Exceptions thrown by work posted to the UI thread's context.
        /// </summary>
        public List<Exception> Errors { get; } = new List<Exception>();

        // Mono's WinForms keeps to the thread that first used it, so every test runs on this one.
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// One STA thread, as WinForms modal dialogs require. IsBackground lets the process exit
        /// while the thread waits for work.
        /// </summary>
        static UiSession()
        {
            var thread = new Thread(() =>
            {
                // Queued actions run one at a time and in order, so two sessions never overlap.
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(string linkUrl, Action<UiSession> body)
        {
            // Written on the UI thread and read here only after done.Wait, which orders the two.
            Exception failure = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                var session = new UiSession();
                // Keeps WinForms from installing its own context when controls are created; that
                // context would replace the recording one.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new RecordingContext(session.Errors));
                // Ticks are delivered by whatever message loop is running, including a modal
                // dialog's own loop. A dialog opened during a click is therefore answered while
                // that click is still blocked.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) => session.AnswerDialogs();
                closer.Start();
                try
                {
                    // Set before Form1 is constructed; each test passes its own link address here.
                    Environment.SetEnvironmentVariable("DALDADOR_LINK_URL", linkUrl);
                    session.Form = new Form1();
                    session.Form.Show();
                    session.PumpUntil(() => session.Get<TextBox>("dosyakonumu").Text != "");
                    body(session);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    closer.Dispose();
                    // Every open form is disposed, Form2 and any dialog left open included, so the
                    // next session starts with none.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        f.Dispose();
                    // Set in finally, so Run returns even when the body or the form's constructor
                    // throws.
                    done.Set();
                }
            });
            done.Wait();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>
        /// Reads a non-public instance field of Form1 by name. An unknown name makes GetField
        /// return null and the call then throws a NullReferenceException.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// Static methods are found as well, and Invoke ignores the Form target for them.
        /// Exceptions arrive wrapped in TargetInvocationException.
        /// </summary>
        public object Call(string method, params object[] args) =>
            typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(Form, args);

        /// <summary>Raises a control's Click event as a mouse click on it would.</summary>
        public void Click(string field)
        {
            // OnClick is protected, so it is reached through reflection.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>(field), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The condition is tested before any pumping, so one that already holds returns at once.
        /// After 20000 ms by default, the assertion fails and lists every recorded message.
        /// </summary>
        public void PumpUntil(Func<bool> done, int milliseconds = 20000)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < milliseconds, "Timed out; messages: " + string.Join(" | ", Messages));
                // DoEvents runs pending window messages, timer ticks and posted continuations.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Only visible forms other than the main window and Form2 count as dialogs to
                // answer.
                if (f is Form1 || f is Form2 || !f.Visible)
                    continue;
                // Mono's message box keeps its text in this private field. Other dialogs, such as
                // the folder picker, are recorded by their title.
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                // First throws if no control in the dialog is a button labelled OK.
                Descendants(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }
        }

        private static IEnumerable<Control> Descendants(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }

    /// <summary>
    /// The UI thread's context, recording what its posted work throws: an async void handler
    /// raises its exception there.
    /// </summary>
    internal sealed class RecordingContext : SynchronizationContext
    {
        /// <summary>
        /// Constructed inside Run on the UI thread, so its posts go to that thread's message queue.
        /// </summary>
        private readonly WindowsFormsSynchronizationContext ui = new WindowsFormsSynchronizationContext();
        private readonly List<Exception> errors;

        public RecordingContext(List<Exception> errors)
        {
            this.errors = errors;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // Each callback is wrapped, so its exception is added to the list instead of escaping
            // the message loop. Send is not overridden and keeps the base behaviour.
            ui.Post(s =>
            {
                try
                {
                    d(s);
                }
                catch (Exception e)
                {
                    errors.Add(e);
                }
            }, state);
        }

        /// <summary>
        /// Returning the same instance means every copy records into the same list.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;
    }

    /// <summary>Serves a link list, and the sponsor image, on 127.0.0.1.</summary>
    public sealed class LinkHost : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; }
        public string ImageUrl { get; }
        /// <summary>
        /// Read at each request, so a test can swap the lines between clicks.
        /// </summary>
        public string[] Lines { get; set; } = new string[0];

        public LinkHost()
        {
            int port = FreePort();
            Url = $"http://127.0.0.1:{port}/links.txt";
            ImageUrl = $"http://127.0.0.1:{port}/sponsor.png";
            // The prefix covers every path on the chosen port.
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Requests are served on a background thread until the listener is closed.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>An address on this machine where nothing listens.</summary>
        public static string Unreachable => $"http://127.0.0.1:{FreePort()}/links.txt";

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port. It is released at once,
            // so nothing listens there unless a LinkHost then claims it.
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    // An HttpListenerException from GetContext ends the serving thread.
                    return;
                }
                // Any path ending in .png gets the sponsor image. Every other path gets Lines
                // joined with "\n", e.g. { "a", "b" } becomes "a\nb".
                byte[] body = context.Request.Url.AbsolutePath.EndsWith(".png")
                    ? File.ReadAllBytes(Path.Combine(Repo.Root, "stubs", "links", "sponsor.png"))
                    : Encoding.UTF8.GetBytes(string.Join("\n", Lines));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Repo
    {
        public static string Root
        {
            get
            {
                // Walks up from the test output folder to the first folder that contains stubs, so
                // the output has to sit somewhere below it.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }
    }
}
