using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LoadBankUI.Tests
{
    /// <summary>
    /// Runs the program as its start does (Program.Main on an STA thread), hands the main
    /// window to a test body on the UI thread, then closes it.
    /// </summary>
    public static class UiApp
    {
        /// <summary>The start takes the settings' defaults before anything changes them; so do the tests.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void TakeSettingsDefaults() { SettingsHandler.RunOnLoadForForce(); }

        private static readonly object oneAtATime = new object();

        /// <summary>Each run starts as a first start: no AutoSave.xml (the tests have a HOME of their own).</summary>
        public static void Run(Action<MainForm> body)
        {
            lock (oneAtATime)
            {
                System.IO.File.Delete(System.IO.Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml"));
                lock (Nodes.Poller.lock_dtPoller) Nodes.Poller.GetPollerDataTable().Rows.Clear();
                Exception failure = null;
                var ui = new Thread(() =>
                {
                    try { typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                    catch (Exception e) { failure = e; }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                var until = DateTime.Now.AddSeconds(30);
                while (!(Program.frmMainForm != null && Application.OpenForms.Cast<Form>().Contains(Program.frmMainForm)) && ui.IsAlive && DateTime.Now < until)
                    Thread.Sleep(50);
                var form = Program.frmMainForm;
                if (form != null) Program.UIContext = new FormContext(form);
                try
                {
                    if (failure == null)
                        form.Invoke((Action)(() => body(form)));
                }
                catch (TargetInvocationException e) { failure = e.InnerException; }
                finally
                {
                    if (form != null && ui.IsAlive)
                        form.BeginInvoke((Action)(() => form.Close()));
                    ui.Join(30000);
                    Program.frmMainForm = null;
                }
                if (failure != null)
                    throw new Exception("UI run failed", failure);
            }
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts through a control made on the first UI
        /// thread of the process, which is gone after the first run; this one posts to this run's window.
        /// </summary>
        private class FormContext : SynchronizationContext
        {
            private readonly Control form;
            public FormContext(Control form) { this.form = form; }
            public override void Post(SendOrPostCallback d, object state) { form.BeginInvoke(d, state); }
            public override void Send(SendOrPostCallback d, object state) { form.Invoke(d, state); }
        }

        /// <summary>Runs the calling thread's window messages until done() holds or ms pass; whether it held.</summary>
        public static bool Pump(Func<bool> done, int ms = 10000)
        {
            for (var until = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(20))
            {
                if (DateTime.Now > until) return false;
                Application.DoEvents();
            }
            return true;
        }

        /// <summary>A loopback TCP port that nothing listens on now.</summary>
        public static ushort FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            ushort port = (ushort)((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Answers the next modal dialog of type T that opens, on the UI thread.</summary>
        public static void AnswerNextDialog<T>(Action<T> answer) where T : Form
        {
            var tmr = new System.Windows.Forms.Timer { Interval = 100 };
            tmr.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T t && t.Visible)
                    {
                        tmr.Stop();
                        tmr.Dispose();
                        answer(t);
                        return;
                    }
            };
            tmr.Start();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
