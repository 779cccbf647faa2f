using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using LANTALIO;
using Xunit;

// Form1 keeps static state and every test uses COM1 in its own working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANTALIO.Tests
{
    /// <summary>
    /// A fresh working folder with the device stand-in linked as COM1 (unless none is asked for), and
    /// Form1 shown as the program shows it. Pages and handlers are reached the way Form1 joins them.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly Transmitter.Transmitter Device;
        public Form1 Form;
        readonly string _dir, _oldDir;

        public Harness(bool device = true, string model = "TH4")
        {
            _oldDir = Environment.CurrentDirectory;
            _dir = Path.Combine(Path.GetTempPath(), "lantalio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            Environment.CurrentDirectory = _dir;
            Form1._param = new CommParam();
            Form1.m_InCom = 0;
            if (device)
            {
                Device = new Transmitter.Transmitter(1, 25.3, 60.1, model);
                Device.Start();
            }
        }

        public Form1 Show()
        {
            Form = new Form1();
            Form.Show();
            return Form;
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        public static void Fire(object o, string handler)
        {
            o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { null, null });
        }

        /// <summary>Fires a side label's MouseDown and gives the page it puts in Panel_GN.</summary>
        public T Open<T>(string label) where T : Form
        {
            Fire(Form, label + "_MouseDown");
            return (T)Get<Panel>(Form, "Panel_GN").Controls[0];
        }

        public static string Text(object page, string control)
        {
            return Get<Control>(page, control).Text;
        }

        public static void Type(object page, string control, string text)
        {
            Get<Control>(page, control).Text = text;
        }

        public static void Select(object page, string combo, int index)
        {
            Get<ComboBox>(page, combo).SelectedIndex = index;
        }

        public string Status
        {
            get { return Text(Form, "LBL_INFO"); }
        }

        /// <summary>Runs the message loop (timers included) until the condition holds or time is up.</summary>
        public static bool Pump(Func<bool> until, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        public CommParam Saved()
        {
            using (FileStream strm = new FileStream("CommParam.xml", FileMode.Open))
            {
                return (CommParam)new XmlSerializer(typeof(CommParam)).Deserialize(strm);
            }
        }

        public void SetRegisters(int start, params short[] values)
        {
            for (int i = 0; i < values.Length; i++)
                Device.Registers[start + i] = unchecked((ushort)values[i]);
        }

        public short Register(int address)
        {
            return unchecked((short)Device.Registers[address]);
        }

        public void Dispose()
        {
            if (Form != null)
            {
                Form1.m_InCom = 0;
                Form.Close();
                Form.Dispose();
            }
            if (Device != null)
                Device.Stop();
            Environment.CurrentDirectory = _oldDir;
            Directory.Delete(_dir, true);
        }
    }
}
