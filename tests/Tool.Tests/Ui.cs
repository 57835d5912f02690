/*
 * Runs test bodies one at a time on a single background STA thread that has a WinForms
 * synchronization context. Each caller blocks until its body finishes, and any exception from the
 * body is rethrown on the caller's thread. Answer must be called inside a Run body, because its
 * timer ticks only while that thread pumps messages. Pump drives that pumping, and Find and Call
 * reach named controls and non-public methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tool.MainForm;

namespace Tool.Tests
{
    /// <summary>
    /// Runs form code on its own UI thread and answers the dialogs it opens.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Jobs are taken in order by the one UI thread, so test bodies never overlap.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> Jobs = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>
        /// Mono's WinForms posts to the first UI thread it saw, so every test body runs on one
        /// lasting UI thread.
        /// </summary>
        static Ui()
        {
            var t = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var job in Jobs.GetConsumingEnumerable()) job();
            }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        internal static void Run(Action body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Jobs.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        // This runs even when the body throws, so the next test starts with no
                        // forms left open.
                        foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                        done.Set();
                    }
                });
                done.Wait();
            }
            // The original exception is kept as InnerException, so its stack trace is not lost.
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Runs act; each NoticeBox or ConfirmBox that opens meanwhile has its text recorded, and is closed or
        /// answered yes or no.
        /// </summary>
        internal static List<string> Answer(bool yes, Action act)
        {
            var seen = new List<string>();
            // Add returns false for a form already handled, so a dialog that stays visible across
            // several ticks is answered only once.
            var done = new HashSet<Form>();
            // The timer also ticks inside a modal dialog's own message loop, which is how a dialog
            // that act opens with ShowDialog gets answered.
            using (var t = new System.Windows.Forms.Timer { Interval = 30 })
            {
                t.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(p => (p is NoticeBox || p is ConfirmBox) && p.Visible && done.Add(p)).ToList())
                    {
                        seen.Add(Find<Label>(f, "lblMsg").Text);
                        if (f is NoticeBox) f.Close();
                        else Find<Button>(f, yes ? "btnYes" : "btnNo").PerformClick();
                    }
                };
                t.Start();
                act();
                // The condition never holds, so this is a fixed 200 ms wait that catches dialogs
                // opening just after act returns.
                Pump(() => false, 200);
            }
            return seen;
        }

        internal static void Pump(Func<bool> until, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Searches all descendants, and throws if no control has that name.
        /// </summary>
        internal static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        internal static object Call(object o, string method, params object[] args)
            => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }
}
