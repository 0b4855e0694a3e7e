using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace elvelia.Tests
{
    /// <summary>
    /// Starts the program once, as Program.Main does: a DataCenter on the run folder under the home folder,
    /// its main window shown on a UI thread of its own. Tests run their steps on that thread through Ui().
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public DataCenter Dc;
        public Exception StartError;
        private readonly Thread ui;

        public ProgramFixture()
        {
            var ready = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                try
                {
                    Dc = new DataCenter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PRIDERA\\xmplayer3\\");
                    DataCenter.uiMain.Show();
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    StartError = ex;
                }
                ready.Set();
                if (StartError == null)
                    Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne(60000);
        }

        public T Ui<T>(Func<T> f)
        {
            return (T)DataCenter.uiMain.Invoke(f);
        }

        public void Ui(Action a)
        {
            DataCenter.uiMain.Invoke(a);
        }

        public void Dispose()
        {
        }

        /// <summary>A field of a form or control, declared on its class or a base class.</summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>An item of the main window's menu.</summary>
        public static ToolStripMenuItem Menu(string name)
        {
            return Field<ToolStripMenuItem>(DataCenter.uiMain, name);
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
