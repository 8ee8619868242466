using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PacerPerformanceSystem.Tests
{
    /// <summary>
    /// Runs the program as a user does: the main window on one UI thread, a fresh public folder
    /// with PPSConfig.ini, and the stand-in XPV7 unit feeling what the test writes for it.
    /// </summary>
    internal static class Station
    {
        public static readonly string ShippedConfig = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PPSConfig.ini"));
        public const string Steady = "load=steady\nhforce=1100\nvforce1=1000\nvforce2=2000\nvforce3=3000\nvforce4=4000\n";
        private static readonly BlockingCollection<Action> UiWork = new BlockingCollection<Action>();

        static Station()
        {
            var ui = new Thread(() => { foreach (Action work in UiWork.GetConsumingEnumerable()) work(); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>Runs a test's body on the UI thread, where every window of the tests lives.</summary>
        public static void OnUi(Action body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                UiWork.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>A new public folder; PPSConfig.ini holds config, or is missing when it is null.</summary>
        public static string NewPublicFolder(string config)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pps-" + Guid.NewGuid().ToString("N"));
            string documents = Path.Combine(folder, "Documents", "Pacer Performance System");
            Directory.CreateDirectory(documents);
            if (config != null)
                File.WriteAllText(Path.Combine(documents, "PPSConfig.ini"), config);
            Environment.SetEnvironmentVariable("PUBLIC", folder);
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", folder + "-absent");
            return Path.Combine(documents, "PPSConfig.ini");
        }

        /// <summary>Tells the stand-in unit what it feels from the next test start on.</summary>
        public static void StandIn(string settings)
        {
            string file = Path.Combine(Path.GetTempPath(), "pps-standin-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, settings);
            Environment.SetEnvironmentVariable("XPV7_STANDIN", file);
        }

        /// <summary>
        /// Opens the main window as a new start of the program does, in a new public folder
        /// holding config (none: the same folder as before), and waits up to handshakeSeconds for
        /// the handshake with the unit to end.
        /// </summary>
        public static MainForm Open(string standin, string config = "", double handshakeSeconds = 10)
        {
            Close();
            if (config != null)
                ConfigPath = NewPublicFolder(config == "" ? ShippedConfig : config);
            StandIn(standin);
            XPV7_Support.XPV7Found = false;
            MainForm form = My.MyProject.Forms.MainForm;
            form.Show();
            PumpUntil(() => !form.USB_Read_Delay.Enabled, handshakeSeconds);
            return form;
        }

        /// <summary>PPSConfig.ini of the last window opened.</summary>
        public static string ConfigPath { get; private set; }

        /// <summary>The shipped PPSConfig.ini with some of its "key=value" lines changed.</summary>
        public static string ConfigWith(params string[] settings)
        {
            string config = ShippedConfig;
            foreach (string setting in settings)
            {
                string key = setting.Substring(0, setting.IndexOf('=') + 1);
                config = System.Text.RegularExpressions.Regex.Replace(config, "(?m)^" + key + ".*$", setting);
            }
            return config;
        }

        /// <summary>The mean of a sample array over the samples a test recorded.</summary>
        public static double Mean(float[] data)
        {
            return Enumerable.Range(2, PacerDeclares.samplecount - 1).Average(i => data[i]);
        }

        /// <summary>Closes the main window, which saves the settings, as the user does.</summary>
        public static void Close()
        {
            if (XPV7_Support.Run_flag)
                XPV7_Support.StopDataFlow();
            Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Close());
        }

        public static void PumpUntil(Func<bool> condition, double seconds)
        {
            var time = Stopwatch.StartNew();
            while (!condition() && time.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Clicks a button that starts a test and waits until the test has stopped.</summary>
        public static void Record(Button button)
        {
            button.PerformClick();
            Assert.True(XPV7_Support.Run_flag, "the test did not start: " + My.MyProject.Forms.MainForm.StatusLabel.Text);
            PumpUntil(() => !XPV7_Support.Run_flag, 15);
        }

        /// <summary>A recording of seconds through Start, stopped by the time end point.</summary>
        public static void RecordFor(MainForm form, double seconds)
        {
            form.CheckBoxTimeEndPoint.Checked = true;
            form.TextTimeTarget.Text = seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Record(form.ButtonStartStop);
        }

        /// <summary>Runs action, closing each modal dialog it opens; returns how many there were.</summary>
        public static int DismissDialogs(Action action)
        {
            var closed = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        closed.Add(dialog);
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            return closed.Count;
        }
    }
}
