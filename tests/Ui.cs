/*
 * Hosts every test on one background STA thread that owns all the program's windows and takes its
 * work from a blocking queue. A WinForms timer on that thread calls AnswerModal every 50 ms, but
 * only while messages are pumped, that is inside modal dialog loops and WaitFor's DoEvents.
 * Dialogs opened by a test's click are therefore answered on the same thread. Messages, FileName
 * and Answer are shared static state, so test parallelization is turned off for the assembly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZOAD.Tests
{
    /// <summary>
    /// Runs the program's windows on one UI thread and answers its modal windows as a user would:
    /// a message box by its first button (OK or Yes), after noting its text; a file dialog by typing
    /// FileName and pressing Open; the program's own dialogs by the test's Answer.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>
        /// A form that was clicked but has not closed yet can still be visible and modal on the
        /// next tick; this set keeps it from being answered twice. It is never emptied.
        /// </summary>
        private static readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Set while AnswerModal runs, so a tick raised by a message loop nested inside a button
        /// click returns at once instead of re-entering it.
        /// </summary>
        private static bool answering;

        public static readonly List<string> Messages = new List<string>();
        public static string FileName;
        public static Func<Form, bool> Answer;

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += delegate { AnswerModal(); };
                timer.Start();
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs a test's body on the UI thread with the main window open, and no message or answer left
        /// from another test.
        /// </summary>
        public static void Run(Action<Program> body)
        {
            Exception failure = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                Messages.Clear();
                Answer = null;
                try
                {
                    using (Program program = new Program())
                    {
                        body(program);
                    }
                }
                catch (Exception e) { failure = e; }
                finally { done.Set(); }
            });
            // The test thread waits at most a minute, so a body held by a modal window that nobody
            // answers fails here instead of blocking the run.
            Assert.True(done.Wait(TimeSpan.FromMinutes(1)), "the test's UI work did not end");
            if (failure != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the stack trace the exception had
                // on the UI thread.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>Lets the UI thread work until the program has shown the message.</summary>
        public static void Expect(string message)
        {
            WaitFor(() => Messages.Contains(message), "message \"" + message + "\"");
        }

        public static void WaitFor(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "no " + what + "; messages shown: " + string.Join(" | ", Messages));
                // DoEvents pumps messages so timer ticks and posted callbacks can run while the
                // test body holds the UI thread; the loop gives up after 20 seconds.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Depth first, with each control listed before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void Press(Form form, string text)
        {
            // Ampersands are stripped, so a button captioned "&OK" matches "OK"; First throws if
            // no button matches.
            All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static void AnswerModal()
        {
            if (answering)
            {
                return;
            }
            answering = true;
            try
            {
                // ToArray takes a snapshot, since a click can close a form and change OpenForms
                // during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !answered.Contains(f)).ToArray())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        answered.Add(form);
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        All(form).OfType<Button>().First().PerformClick();
                    }
                    else if (form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                    {
                        answered.Add(form);
                        // The file name goes into the first combo box with an editable text field,
                        // then Open is pressed.
                        All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
                        Press(form, "Open");
                    }
                    else if (Answer != null && Answer(form))
                    {
                        answered.Add(form);
                    }
                }
            }
            finally
            {
                answering = false;
            }
        }
    }

    /// <summary>The main window as Main creates it, on the sample dongle, shown.</summary>
    public sealed class Program : IDisposable
    {
        public readonly MainForm Form;

        public Program()
        {
            // ZPORT is set before MainForm is constructed, with dongle.txt resolved against the
            // test process's current directory.
            Environment.SetEnvironmentVariable("ZPORT", Path.GetFullPath("dongle.txt"));
            Form = new MainForm();
            Form.Show();
        }

        public T Find<T>(string name) where T : Control
        {
            // Controls.Find searches all descendants; index 0 throws if no control has that name.
            return (T)Form.Controls.Find(name, true)[0];
        }

        public Button Button(string name)
        {
            return Find<Button>(name);
        }

        public ListView List(string name)
        {
            return Find<ListView>(name);
        }

        public void Click(string name)
        {
            Button(name).PerformClick();
        }

        public void ShowTab(int index)
        {
            Find<TabControl>("ultraTabControl1").SelectedIndex = index;
        }

        public void Menu(string text)
        {
            Form.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick();
        }

        /// <summary>Scans, joins the network in the row given and scans it for devices.</summary>
        public void JoinAndScanDevices(int row)
        {
            Click("ScanForNetworksBTN");
            List("NetworksLV").Items[row].Selected = true;
            Click("JoinNetworkBTN");
            // The expected text is built from the Pan in the row's Tag, e.g. ID 0x2222 gives "Join
            // to ID: 0x2222 complete".
            Ui.Expect("Join to ID: 0x" + ((TI.ZAppLib.Network.Pan)List("NetworksLV").Items[row].Tag).ID.ToString("X4") + " complete");
            ShowTab(1);
            Click("ScanForDevicesBTN");
            // Clearing here leaves the caller with only the messages that follow the device scan.
            Ui.Messages.Clear();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
