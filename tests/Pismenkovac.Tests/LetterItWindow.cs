using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Pismenkovac.Tests
{
    // Starts LetterIt's main window on the UI thread of the tests, pumps its messages, reaches its
    // controls and handlers by name, and answers the modal windows that it opens.
    static class LetterItWindow
    {
        /// <summary>
        /// Instance members of any visibility, so private fields and handlers are reachable; static
        /// members are not.
        /// </summary>
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // Mono's WinForms serves one UI thread: every window of the tests runs on this one.
        private static BlockingCollection<Action> work = new BlockingCollection<Action>();

        // The font "Arial" that LetterIt selects comes from the stand-in of stubs/, as when the README starts it.
        static LetterItWindow()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "fonts.conf")))
            {
                // GetDirectoryName of a path ending in a separator returns that same directory, so
                // the separator is trimmed to climb one level.
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Set before the UI thread starts, so it is in place before any window or font is
            // created there.
            Environment.SetEnvironmentVariable("FONTCONFIG_FILE", Path.Combine(dir, "stubs", "fonts.conf"));
            Thread thread = new Thread(() =>
            {
                // Exceptions from handlers leave DoEvents and modal loops instead of opening an
                // error dialog, so Run's catch receives them.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                // Runs one queued test at a time, in the order queued.
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // Keeps the endless loop from holding the test process open.
            thread.IsBackground = true;
            // Must be set before Start, because WinForms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the test on the UI thread and blocks the caller until it ends; its exception is
        /// rethrown here with its own stack trace.
        /// </summary>
        public static void Run(Action<MainProgram> test)
        {
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                MainProgram window = null;
                try
                {
                    window = new MainProgram();
                    window.Show();
                    // The work started by construction ends before the test looks at the window.
                    WaitIdle(window);
                    test(window);
                    WaitIdle(window);
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    // Null when the constructor threw.
                    if (window != null)
                    {
                        window.Dispose();
                    }
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
            {
                error.Throw();
            }
        }

        private static readonly string[] WORKERS = { "imageLoader", "backGroundGenerator", "backGroundRenderer" };

        // Pumps messages until the background work (analysis, generation, drawing) is over.
        public static void WaitIdle(MainProgram window)
        {
            // One deadline covers the whole wait. A worker field that is null counts as idle.
            DateTime end = DateTime.Now.AddSeconds(60);
            // Pumps at least once, so messages already posted are handled even when nothing is
            // busy.
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("LetterIt is still working");
                }
            } while (Get<bool>(window, "inProgress") || WORKERS.Any(w => Get<BackgroundWorker>(window, w)?.IsBusy == true));
        }

        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            // GetField does not return private fields declared in a base class, so the base types
            // are searched in turn. A name found nowhere ends in a NullReferenceException.
            while (type.GetField(field, ALL) == null)
            {
                type = type.BaseType;
            }
            // The cast unboxes, so a value-type T must match the field's type exactly.
            return (T)type.GetField(field, ALL).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            // Searches only the runtime type. Exceptions from the method arrive wrapped in
            // TargetInvocationException.
            return owner.GetType().GetMethod(method, ALL).Invoke(owner, args);
        }

        // Calls the handler as a click does and answers the modal windows that it opens, one step
        // after the other: at each tick the current step sees the open windows and says when it is done.
        public static void Click(object owner, string handler, params Func<Form[], bool>[] steps)
        {
            int next = 0;
            // A WinForms timer ticks only while this thread pumps messages, that is, inside the
            // modal loops the handler opens. It is disposed once the handler returns, so steps not
            // reached by then never run.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    // Steps see only visible forms. A step that returns false is asked again at
                    // the next tick.
                    if (next < steps.Length && steps[next](Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray()))
                    {
                        next++;
                    }
                };
                timer.Start();
                Call(owner, handler, owner, EventArgs.Empty);
            }
        }

        // A step for Mono's own file dialog: types the path and presses Open or Save, again at each
        // tick while the dialog is open. Its file list makes thumbnails on a thread that calls the UI
        // thread under a lock that closing the dialog takes: the step presses only while it holds that lock.
        public static Func<Form[], bool> FileDialog(string path)
        {
            bool acted = false;
            return forms =>
            {
                Form form = forms.FirstOrDefault(f => f.GetType().GetField("owner", ALL)?.GetValue(f) is FileDialog);
                if (form == null)
                {
                    // Reports done only after the dialog has closed following a press. Before the
                    // dialog appears, acted is false and the step keeps waiting.
                    return acted;
                }
                FileDialog dialog = Get<FileDialog>(form, "owner");
                object thumbnails = Get<object>(Get<object>(dialog, "mwfFileView"), "thumbCreator");
                // Without a thumbnail creator there is nothing to wait for, and a fresh object's
                // lock is always free.
                object thumbnailLock = thumbnails == null ? new object() : Get<object>(thumbnails, "lockobject");
                // If the lock is held, this tick is skipped and the next one retries.
                if (Monitor.TryEnter(thumbnailLock))
                {
                    try
                    {
                        Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                        Get<Button>(dialog, "openSaveButton").PerformClick();
                        acted = true;
                    }
                    finally
                    {
                        Monitor.Exit(thumbnailLock);
                    }
                }
                return false;
            };
        }

        // A step for a message box: hands its text to the test and closes it.
        public static Func<Form[], bool> Message(Action<string> check)
        {
            return forms =>
            {
                Form box = forms.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                {
                    return false;
                }
                check(Get<string>(box, "msgbox_text"));
                // Setting DialogResult ends the box's modal loop.
                box.DialogResult = DialogResult.OK;
                return true;
            };
        }

        // A step for a window of type T: does what the test asks on it, after the tick that found it.
        public static Func<Form[], bool> Window<T>(Action<T> answer) where T : Form
        {
            return forms =>
            {
                T window = forms.OfType<T>().FirstOrDefault();
                if (window == null)
                {
                    return false;
                }
                // BeginInvoke lets this tick return and the step index advance before answer runs.
                // A dialog that answer opens is then met by the next step, not by this one.
                window.BeginInvoke(new Action(() => answer(window)));
                return true;
            };
        }
    }
}
