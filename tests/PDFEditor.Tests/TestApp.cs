using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using pdftron.PDF;
using Xunit;

// The program's forms share static state (FrmMain.Me, the registry): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFEditor.Tests
{
    /// <summary>Every test class is in this collection, whose end stops the UI thread.</summary>
    [CollectionDefinition("UI")]
    public class UiCollection : ICollectionFixture<UiCollection.End>
    {
        public class End : IDisposable
        {
            public void Dispose()
            {
                Ui.Stop();
            }
        }
    }

    /// <summary>Shared by the test classes: the sample file and a scratch copy of it.</summary>
    static class TestApp
    {
        public static string Data(string name)
        {
            return Path.Combine(Application.StartupPath, "data", name);
        }

        public static string CopyOfSample()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            File.Copy(Data("sample.pdf"), path);
            return path;
        }
    }

    /// <summary>
    /// One main window on its own UI thread for the Convert and Registration tests; dialogs are
    /// filled in and clicked once their modal loop shows them.
    /// </summary>
    static class Ui
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        static FrmMain main;
        static Thread ui;
        static Exception failure;
        public static string Message;

        public static void Run(Action<FrmMain> body)
        {
            if (main == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                ui = new Thread(() =>
                {
                    pdftron.PDFNet.Initialize();
                    FrmMain m = new FrmMain("");
                    m.Shown += delegate { ready.Set(); };
                    Application.Run(m);
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                ready.WaitOne();
                main = FrmMain.Me;
            }
            Exception error = null;
            main.Invoke((MethodInvoker)delegate
            {
                FrmMain.Me = main;
                failure = null;
                try { body(main); } catch (Exception e) { error = e; }
                error = error ?? failure;
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
        }

        /// <summary>Ends the message loop, so that the runner finds no thread inside it at exit.</summary>
        public static void Stop()
        {
            if (main == null)
                return;
            main.Invoke((MethodInvoker)Application.ExitThread);
            ui.Join(10000);
            main = null;
        }

        /// <summary>Raises the ribbon command id as a click on it does.</summary>
        public static void Execute(FrmMain m, int id)
        {
            XtremeCommandBars.RibbonBar ribbon = (XtremeCommandBars.RibbonBar)m.GetCommandBars().ActiveMenuBar;
            var e = new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent(ribbon.FindControl(null, id, null, null));
            typeof(FrmMain).GetMethod("CommandBars_Execute", Private).Invoke(m, new object[] { m.GetCommandBars(), e });
        }

        public static FrmPDFView Open(FrmMain m, string path)
        {
            typeof(FrmMain).GetMethod("OpenPdfFile", Private).Invoke(m, new object[] { path });
            return (FrmPDFView)m.ActiveMdiChild;
        }

        public static IDisposable WhenShown<T>(Action<T> act, Func<Form, bool> match = null) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is T && f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                try { act((T)form); }
                catch (Exception e) { failure = failure ?? e; form.Close(); }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes every document, answering No where it asks to save its changes.</summary>
        public static void CloseAll(FrmMain m)
        {
            foreach (Form child in m.MdiChildren)
            {
                using (WhenShown<Form>(box => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick(),
                    box => box.GetType().Name.Contains("MessageBox")))
                    child.Close();
            }
        }

        /// <summary>Types path into the next open or save file dialog and accepts it.</summary>
        public static void PickFile(string path)
        {
            WhenShown<Form>(f =>
            {
                f.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        /// <summary>Closes the next message box, keeping its text in Message.</summary>
        public static IDisposable CloseMessage()
        {
            Message = null;
            return WhenShown<Form>(box =>
            {
                Message = (string)box.GetType().GetFields(Private).First(fi => fi.FieldType == typeof(string) && fi.Name.Contains("text")).GetValue(box);
                box.Close();
            }, box => box.GetType().Name.Contains("MessageBox"));
        }

        public static void ClickAndCloseMessage(Form f, string button)
        {
            CloseMessage();
            Get<Button>(f, button).PerformClick();
        }

        public static MyPDFView View(FrmPDFView child)
        {
            return Get<MyPDFView>(child, "_pdfview");
        }

        /// <summary>Calls a private method, declared on the object's type or a base type.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            MethodInfo info = null;
            for (; info == null; type = type.BaseType)
                info = type.GetMethod(method, Private | BindingFlags.DeclaredOnly);
            return info.Invoke(target, args);
        }

        public static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        public static string FirstWord(Page page)
        {
            TextExtractor txt = new TextExtractor();
            txt.Begin(page);
            return txt.GetFirstLine().GetFirstWord().GetString();
        }
    }
}
