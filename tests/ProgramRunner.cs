/*
 * Runs a WinForms program's Main in-process and drives its first open form from a test. Run hooks
 * UI-thread exceptions and starts a timer before calling Main. Once a form is open, the timer runs
 * the test on it and then closes the program if it is still running. Errors from the test or from
 * the program are rethrown after Main returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a program's Main as a user does, and once its form shows runs a test on the form's
    /// thread, through the form's menu and keys.
    /// </summary>
    internal static class ProgramRunner
    {
        /// <summary>
        /// Returns whether the program ended by itself during the test.
        /// </summary>
        public static bool Run(Assembly program, Action<Form> test)
        {
            Exception failure = null;
            bool endedByItself = true;
            // A UI-thread exception is recorded and ends the message loop, so Main returns and the
            // exception is rethrown below.
            ThreadExceptionEventHandler onError = (sender, e) => { failure = e.Exception; Application.Exit(); };
            Application.ThreadException += onError;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count == 0)
                    return;
                // Stopping first matters: the test's WaitFor calls DoEvents, which could otherwise
                // fire this tick again and rerun the test.
                timer.Stop();
                try
                {
                    test(Application.OpenForms[0]);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                // A form still open means the program did not quit by itself, so it is closed here
                // and Run returns false.
                if (Application.OpenForms.Count > 0)
                {
                    endedByItself = false;
                    Application.Exit();
                }
            };
            timer.Start();
            try
            {
                // Blocks until the program's message loop ends.
                program.EntryPoint.Invoke(null, null);
            }
            finally
            {
                timer.Dispose();
                Application.ThreadException -= onError;
            }
            // Keeps the original stack trace.
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            return endedByItself;
        }

        /// <summary>
        /// Keeps the form's messages flowing until the condition holds, or five seconds pass.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more, so a change at the deadline still counts.
            return condition();
        }

        public static void Pause(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // WaitFor gives up after five seconds, so longer pauses end at five seconds.
            WaitFor(() => DateTime.Now >= end);
        }

        public static MenuItem Menu(Form form, string text)
        {
            // Depth-first search that returns the first match; top-level items are tried from last
            // to first.
            Stack<MenuItem> items = new Stack<MenuItem>(form.Menu.MenuItems.Cast<MenuItem>());
            while (items.Count > 0)
            {
                MenuItem item = items.Pop();
                if (item.Text == text)
                    return item;
                foreach (MenuItem child in item.MenuItems)
                    items.Push(child);
            }
            throw new ArgumentException("No menu item " + text);
        }

        public static void PressKey(Form form, Keys key)
        {
            // Invokes the protected OnKeyDown by reflection, which raises the form's KeyDown event
            // directly.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new KeyEventArgs(key) });
        }
    }
}
