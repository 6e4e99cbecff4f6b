using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup1.MyTextBox;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Setup1.Tests
{
    /// <summary>
    /// Drives the program's forms in this process under the virtual display. Modal dialogs are
    /// answered from timers on the test's thread, which tick inside ShowDialog's message loop.
    /// The registry keys that the tests touch are removed before and after each test.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        public const string ConfigKey = @"SOFTWARE\MelrorixEditor";
        public const string FrameworkKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5";
        public static readonly string VCRedistKey = @"SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\x" + (Environment.Is64BitProcess ? 64 : 86);
        private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

        protected FormTest()
        {
            DeleteKeys();
            StepFactory.InstallComplete = false;
        }

        public void Dispose()
        {
            timers.ForEach(t => t.Dispose());
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                form.Dispose();
            }
            DeleteKeys();
        }

        private static void DeleteKeys()
        {
            foreach (string key in new[] { ConfigKey, FrameworkKey, VCRedistKey })
            {
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
        }

        protected static void SetKey(string key, string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                k.SetValue(name, value);
            }
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls a non-public method, such as a control's OnMouseEnter, as Windows Forms would.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            return Invoke(o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance), o, args);
        }

        public static object CallProgram(string name)
        {
            return Invoke(typeof(SetupMainForm).Assembly.GetType("Setup1.Program").GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static), null, null);
        }

        private static object Invoke(MethodInfo method, object o, object[] args)
        {
            try
            {
                return method.Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Runs act once on each form that matches, as soon as it is visible.
        /// </summary>
        protected void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            HashSet<Form> done = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Visible && match(form) && done.Add(form))
                    {
                        act(form);
                    }
                }
            };
            timers.Add(timer);
            timer.Start();
        }

        /// <summary>
        /// Answers every MessageBox with answer and returns the texts that they showed (Mono's
        /// MessageBox form keeps its text in msgbox_text).
        /// </summary>
        protected List<string> AnswerMessageBoxes(DialogResult answer)
        {
            List<string> texts = new List<string>();
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                texts.Add(Field<string>(f, "msgbox_text"));
                f.DialogResult = answer;
            });
            return texts;
        }

        public static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The wizard window as Program starts it, shown, on the licence page.
        /// </summary>
        protected static SetupMainForm ShowWizard()
        {
            SetupMainForm form = new SetupMainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static void Agree(SetupMainForm form)
        {
            Field<Button>(Field<Agreement>(form, "agreement"), "btn_Agree").PerformClick();
        }

        protected static object Page(SetupMainForm form)
        {
            Agreement agreement = Field<Agreement>(form, "agreement");
            return form.Controls.Contains(agreement) ? agreement : Field<Panel>(form, "panelMain").Controls[0];
        }
    }
}
