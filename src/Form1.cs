/*
 * Hosts a main window whose left-hand labels act as tabs. Each tab swaps one borderless child form
 * into Panel_GN and records the page shown in ViewType_Now. On load, the communication settings
 * are read from CommParam.xml, or defaults are written there. The serial port is then opened, and
 * the device's parameter and BDCfg blocks are read through the Modbus object into the shared
 * static _param. Pages that change settings raise ParamChanged events; the handlers here replace
 * _param, rewrite the XML file and, for two of them, reopen the port and reread the device. Tab
 * switching is refused while m_InCom is 1, except for the data communication tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;               // Serial Port Namespace
using System.Xml.Serialization;      // XML Namespace
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace LANTALIO
{
    public partial class Form1 : Form
    {
        // 组态 XML 文件
        const String _xmlFile = "CommParam.xml";

        /// <summary>
        /// Single serial port object for the whole window: it is opened on load and on settings
        /// changes, handed to _com_modbus and to the parameter page, and closed when the form
        /// closes.
        /// </summary>
        CComPort _comPort = new CComPort();
        /// <summary>
        /// Modbus object shared with every page that talks to the device; its ComPort is set to
        /// _comPort in Load and in the two handlers that reopen the port.
        /// </summary>
        CComm_Modbus _com_modbus = new CComm_Modbus();

        /// <summary>
        /// Current settings for the whole program, static so pages can reach it; each ParamChanged
        /// handler replaces it wholesale, and most of them also persist it to CommParam.xml.
        /// </summary>
        public static CommParam _param;

        /// <summary>
        /// Every tab handler except the data communication one refuses to switch while this is 1;
        /// Load resets it to 0. Being public static, it can be changed from outside this form.
        /// </summary>
        public static Byte m_InCom = 0;

        /// <summary>
        /// Accent colour used for unselected tabs, hover text and the status bar; static, so every
        /// Form1 instance shares it.
        /// </summary>
        public static Color theColor;
        public Form1()
        {
            // Set before InitializeComponent, so the colour exists when the controls are built;
            // the status panel is recoloured right after them.
            theColor = ColorTranslator.FromHtml("#25B7D3");
            
            InitializeComponent();

            this.panel2.BackColor = theColor;
        }
        // 事件处理方法
        protected void CommParamChanged(Object sender, ComSet.ParamChangedEventArgs e)
        {
            // Handles a save from the port settings page: adopt the new settings, persist them,
            // then reopen the port with them and refresh the device-side blocks.
            _param = e.EParam;

            // FileMode.Create truncates any existing file, so the XML holds exactly the settings
            // just received.
            using (FileStream strm = new FileStream(_xmlFile, FileMode.Create))
            {
                XmlSerializer ser = new XmlSerializer(typeof(CommParam));
                ser.Serialize(strm, _param);
            }

            // Open takes port number, baud rate, parity and stop bits from the new settings; on
            // false only the status bar changes and no device reads are tried.
            if (!_comPort.Open(_param.m_ComPort, _param.m_Baudrate, _param.m_Parity, _param.m_Stop))
            {
                LBL_INFO.ForeColor = Color.Red;
                LBL_INFO.Text = "串口打开失败.";
            }
            else
            {

                LBL_INFO.ForeColor = Color.White;
                LBL_INFO.Text = "串口打开成功.";
                ParameterCfg Cfg;
                // The parameter block is copied into _param only when the read reports success,
                // otherwise the previous values stay; the XML was already written above, so a
                // block read here is not saved until the next write.
                if (_com_modbus.GetParameter(out Cfg)) {
                    _param.m_ParameterCfg = Cfg;
                }
                BDCfg BDCfg;
                // ReadBDCfg returns a state byte; only 1 counts as a good read, and any other
                // value leaves m_BDCfg unchanged.
                byte State = _com_modbus.ReadBDCfg((byte)_param.m_Addr, out BDCfg);
                if (State == 1)
                {
                    _param.m_BDCfg = BDCfg;
                }
            }

            // Assigned whether or not Open succeeded, and only after the device reads above.
            _com_modbus.ComPort = _comPort;
        }

        protected void CommParamChanged(Object sender, ParameterSet.ParamChangedEventArgs e)
        {
            // Same flow as the port settings handler, raised by the parameter settings page.
            _param = e.EParam;

            using (FileStream strm = new FileStream(_xmlFile, FileMode.Create))
            {
                XmlSerializer ser = new XmlSerializer(typeof(CommParam));
                ser.Serialize(strm, _param);
            }

            if (!_comPort.Open(_param.m_ComPort, _param.m_Baudrate, _param.m_Parity, _param.m_Stop))
            {
                LBL_INFO.ForeColor = Color.Red;
                LBL_INFO.Text = "串口打开失败.";
            }
            else
            {

                LBL_INFO.ForeColor = Color.White;
                LBL_INFO.Text = "串口打开成功.";
                ParameterCfg Cfg;
                if (_com_modbus.GetParameter(out Cfg))
                {
                    _param.m_ParameterCfg = Cfg;
                }
                BDCfg BDCfg;
                byte State = _com_modbus.ReadBDCfg((byte)_param.m_Addr, out BDCfg);
                if (State == 1)
                {
                    _param.m_BDCfg = BDCfg;
                }
            }
            _com_modbus.ComPort = _comPort;
        }

        protected void CommParamChanged(Object sender, DataCom.ParamChangedEventArgs e)
        {
            // Raised by the data communication page; it only adopts and persists the settings and
            // never touches the port.
            _param = e.EParam;

            using (FileStream strm = new FileStream(_xmlFile, FileMode.Create))
            {
                XmlSerializer ser = new XmlSerializer(typeof(CommParam));
                ser.Serialize(strm, _param);
            }
        }

        protected void CommParamExChanged(Object sender, ComSet.ParamChangedEventArgs e)
        {
            // Adopts new settings in memory only: nothing is written to the file and the port is
            // not reopened.
            _param = e.EParam;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The port, parameter, calibration, data and conversion tabs start unselected; the
            // live-data tab starts highlighted because that page is opened at the end of Load.
            LBL_CKSZ.BackColor = theColor;
            LBL_GNSZ.BackColor = theColor;
            LBL_BDSZ.BackColor = theColor;
            LBL_SJTX.BackColor = theColor;
            LBL_REAL.BackColor = Color.White;
            LBL_REAL.ForeColor = theColor;
            LBL_TURN.BackColor = theColor;

            LBL_INFO.Text = "";
            // Stays 0 during startup; it becomes 5 once the live-data page is shown below.
            ViewType_Now = 0;

            // 文件存在，进行读取；否则写入默认参数
            FileInfo fileInfo = new FileInfo(_xmlFile);
            // An existing file fully replaces _param, and no range checks are applied to what it
            // contains.
            if (fileInfo.Exists)
            {
                using (FileStream strm = new FileStream(_xmlFile, FileMode.Open))
                {
                    XmlSerializer xmlF = new XmlSerializer(typeof(CommParam));
                    _param = (CommParam)xmlF.Deserialize(strm);
                }

            }
            else
            {
                // Defaults: device address 1, 9600 baud, port 1, no parity, interval 5.
                _param.m_Addr = 1;
                _param.m_Baudrate = 9600;
                _param.m_ComPort = 1;
                _param.m_Parity = Parity.None;
                _param.m_Intvl = 5;

                _param.m_ParameterCfg.s16Addr = 1;
                _param.m_ParameterCfg.m_Parity = 0;
                _param.m_ParameterCfg.m_Stop = 0;
                _param.m_ParameterCfg.s16TempModify = 0;
                _param.m_ParameterCfg.s16HumModify = 0;

                // Default output limits are -200 to 800 for temperature and 0 to 1000 for
                // humidity; all six s16HumBD fields start at 0.
                _param.m_BDCfg.s16TempOutL = -200;
                _param.m_BDCfg.s16TempOutH = 800;
                _param.m_BDCfg.s16HumOutL = 0;
                _param.m_BDCfg.s16HumOutH = 1000;
                _param.m_BDCfg.s16HumBD1Theory = 0;
                _param.m_BDCfg.s16HumBD1Real = 0;
                _param.m_BDCfg.s16HumBD2Theory = 0;
                _param.m_BDCfg.s16HumBD2Real = 0;
                _param.m_BDCfg.s16HumBD3Theory = 0;
                _param.m_BDCfg.s16HumBD3Real = 0;
                // The defaults are written at once, so the next start takes the file branch.
                using (FileStream strm = new FileStream(_xmlFile, FileMode.Create))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(CommParam));
                    ser.Serialize(strm, _param);
                }
            }
            // On failure the Modbus object still receives the port so pages can be built, but no
            // device reads are tried.
            if (!_comPort.Open(_param.m_ComPort, _param.m_Baudrate, _param.m_Parity, _param.m_Stop))
            {
                LBL_INFO.ForeColor = Color.Red;
                LBL_INFO.Text = "串口打开失败.";
                _com_modbus.ComPort = _comPort;
            }
            else
            {
                // Here the port is attached before GetParameter, so the read goes through the port
                // just opened.
                _com_modbus.ComPort = _comPort;
                LBL_INFO.ForeColor = Color.White;
                LBL_INFO.Text = "串口打开成功.";
                ParameterCfg Cfg;
                if (_com_modbus.GetParameter(out Cfg))
                {
                    _param.m_ParameterCfg = Cfg;
                    // Values read from the device are forced into their ranges: for example,
                    // s16Addr 0 or 300 becomes 1 and s16Baud 7 becomes 0, while s16Addr 248 or
                    // s16Baud 4 are kept. Only Load does this; the ParamChanged handlers take the
                    // block as read.
                    if (_param.m_ParameterCfg.s16Addr < 1 || _param.m_ParameterCfg.s16Addr > 248)
                    {
                        _param.m_ParameterCfg.s16Addr = 1;
                    }
                    if (_param.m_ParameterCfg.s16Baud < 0 || _param.m_ParameterCfg.s16Baud > 4)
                    {
                        _param.m_ParameterCfg.s16Baud = 0;
                    }
                    if (_param.m_ParameterCfg.m_Parity < 0 || _param.m_ParameterCfg.m_Parity > 2)
                    {
                        _param.m_ParameterCfg.m_Parity = 0;
                    }
                    if (_param.m_ParameterCfg.m_Stop < 0 || _param.m_ParameterCfg.m_Stop > 1)
                    {
                        _param.m_ParameterCfg.m_Stop = 0;
                    }
                }
                BDCfg BDCfg;
                // Uses the address from the settings (m_Addr), not the s16Addr just read into
                // m_ParameterCfg.
                byte State = _com_modbus.ReadBDCfg((byte)_param.m_Addr, out BDCfg);
                if (State == 1)
                {
                    _param.m_BDCfg = BDCfg;
                }
            }


            // Opens the live-data page as the first view. TopLevel must be false before the form
            // is added to Panel_GN, because WinForms will not add a top-level control as a child.
            ViewType_Now = 5;
            Panel_GN.Controls.Clear();
            form_Real = new Real();
            form_Real.FormBorderStyle = FormBorderStyle.None;
            form_Real.TopLevel = false;
            Panel_GN.Controls.Add(form_Real);
            form_Real.CComm_Modbus = _com_modbus;
            form_Real.Show();

            // Tabs start unlocked.
            m_InCom = 0;
        }

        // 窗体 Close 后的事件
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 关闭 端口
            Console.WriteLine("Close");
            // Any exception from closing the port is swallowed, so shutdown continues.
            try
            {
                _comPort.Close();
            }
            catch (Exception)
            {

            }
        }

        public static Control nowControl;
        /// <summary>
        /// Index of the page in Panel_GN: 0 port settings, 1 parameter settings, 2 calibration, 3
        /// data communication, 4 conversion, 5 live data. Each tab handler returns early when its
        /// own index is current, and each MouseLeave uses it to keep the current tab highlighted.
        /// </summary>
        public int ViewType_Now = 0;
        private void LBL_CKSZ_MouseDown(object sender, MouseEventArgs e)
        {
            // Blocks the switch while m_InCom is 1, leaving the current page and the tab colours
            // as they are.
            if (m_InCom == 1)
            {
                MessageBox.Show("请先停止数据通讯，保存数据，切换后数据丢失.", "提示");
                return;
            }
            // All six tabs are reset to unselected colours; the clicked tab gets its highlight
            // back from its MouseLeave handler, which checks ViewType_Now.
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;

            // Clicking the page already open keeps it and its state; only the colours above are
            // reset.
            if (ViewType_Now == 0)
                return;
            // The hosted page is disposed as it is removed. The live and logging pages are also
            // closed explicitly.
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            // The live-data and data communication pages are also closed through their static
            // fields, depending on which view is being left.
            if (ViewType_Now == 5)
                form_Real.Close();
            else if (ViewType_Now == 3)
                form_DataCom.Close();
            ViewType_Now = 0;
            // A fresh ComSet gets the current _param; its ParamChanged leads to the handler that
            // reopens the port.
            form_ComSet = new ComSet(_param);
            form_ComSet.FormBorderStyle = FormBorderStyle.None;
            form_ComSet.TopLevel = false;
            Panel_GN.Controls.Add(form_ComSet);
            form_ComSet.ParamChanged += new ComSet.ParamChangedEventHandler(CommParamChanged);
            form_ComSet.Show();
        }

        private void LBL_CKSZ_MouseLeave(object sender, EventArgs e)
        {
            // The selected tab stays white with accent text after the pointer leaves; any other
            // tab goes back to the accent background.
            if (ViewType_Now == 0)
            {
                LBL_CKSZ.BackColor = Color.White;
                LBL_CKSZ.ForeColor = theColor;
            }
            else
            {
                LBL_CKSZ.BackColor = theColor;
                LBL_CKSZ.ForeColor = Color.White;
            }
        }

        private void LBL_CKSZ_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover highlight, applied again on every mouse move over the label.
            LBL_CKSZ.BackColor = Color.White;
            LBL_CKSZ.ForeColor = theColor;
        }

        private void LBL_GNSZ_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_InCom == 1)
            {
                MessageBox.Show("请先停止数据通讯，保存数据，切换后数据丢失.", "提示");
                return;
            }
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;
            if (ViewType_Now == 1)
                return;
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            if (ViewType_Now == 5)
                form_Real.Close();
            else if (ViewType_Now == 3)
                form_DataCom.Close();
            ViewType_Now = 1;
            // The parameter page receives the Modbus object, the port and _param through
            // properties rather than its constructor.
            form_ParameterSet = new ParameterSet();
            form_ParameterSet.FormBorderStyle = FormBorderStyle.None;
            form_ParameterSet.TopLevel = false;

            Panel_GN.Controls.Add(form_ParameterSet);
            form_ParameterSet.CComm_Modbus = _com_modbus;
            form_ParameterSet.Comm_Port = _comPort;
            form_ParameterSet.CommParam = _param;
            form_ParameterSet.ParamChanged += new ParameterSet.ParamChangedEventHandler(CommParamChanged);
            form_ParameterSet.Show();
        }

        private void LBL_GNSZ_MouseLeave(object sender, EventArgs e)
        {
            if (ViewType_Now == 1)
            {
                LBL_GNSZ.BackColor = Color.White;
                LBL_GNSZ.ForeColor = theColor;
            }
            else
            {
                LBL_GNSZ.BackColor = theColor;
                LBL_GNSZ.ForeColor = Color.White;
            }
        }

        private void LBL_GNSZ_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_GNSZ.BackColor = Color.White;
            LBL_GNSZ.ForeColor = theColor;
        }

        private void LBL_BDSZ_MouseDown(object sender, MouseEventArgs e)
        {
            // LBL_BDSZ starts hidden in the designer, so this handler runs only once the label has
            // been made visible.
            if (m_InCom == 1)
            {
                MessageBox.Show("请先停止数据通讯，保存数据，切换后数据丢失.", "提示");
                return;
            }
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;
            if (ViewType_Now == 2)
                return;
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            if (ViewType_Now == 5)
                form_Real.Close();
            else if (ViewType_Now == 3)
                form_DataCom.Close();
            ViewType_Now = 2;
            // The calibration page receives only the Modbus object, not _param.
            form_CaliSet = new CaliSet();
            form_CaliSet.FormBorderStyle = FormBorderStyle.None;
            form_CaliSet.TopLevel = false;

            Panel_GN.Controls.Add(form_CaliSet);
            form_CaliSet.CComm_Modbus = _com_modbus;
            form_CaliSet.Show();
        }

        private void LBL_BDSZ_MouseLeave(object sender, EventArgs e)
        {
            if (ViewType_Now == 2)
            {
                LBL_BDSZ.BackColor = Color.White;
                LBL_BDSZ.ForeColor = theColor;
            }
            else
            {
                LBL_BDSZ.BackColor = theColor;
                LBL_BDSZ.ForeColor = Color.White;
            }
        }

        private void LBL_BDSZ_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_BDSZ.BackColor = Color.White;
            LBL_BDSZ.ForeColor = theColor;
        }


        // 数据通讯
        private void LBL_SJTX_MouseDown(object sender, MouseEventArgs e)
        {
            // Unlike the other tabs, this one has no m_InCom check, so it can be clicked while
            // m_InCom is 1.
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;

            if (ViewType_Now == 3)
                return;
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            // Only the live-data page needs an explicit close here; if the data page were current,
            // the method would have returned above.
            if (ViewType_Now == 5)
                form_Real.Close();


            ViewType_Now = 3;

            // ParamChanged is hooked before the page is shown; its handler only persists settings.
            form_DataCom = new DataCom(_param);
            form_DataCom.ParamChanged += new DataCom.ParamChangedEventHandler(CommParamChanged);

                form_DataCom.FormBorderStyle = FormBorderStyle.None;
                form_DataCom.TopLevel = false;

                Panel_GN.Controls.Add(form_DataCom);
                form_DataCom.CComm_Modbus = _com_modbus;
                form_DataCom.Show();
        }

        private void LBL_SJTX_MouseLeave(object sender, EventArgs e)
        {
            if (ViewType_Now == 3)
            {
                LBL_SJTX.BackColor = Color.White;
                LBL_SJTX.ForeColor = theColor;
            }
            else
            {
                LBL_SJTX.BackColor = theColor;
                LBL_SJTX.ForeColor = Color.White;
            }
        }

        private void LBL_SJTX_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_SJTX.BackColor = Color.White;
            LBL_SJTX.ForeColor = theColor;
        }

        // 参数设置
        static ComSet form_ComSet;
        /// <summary>
        /// Each field holds the last page of its kind that a tab handler created; opening that tab
        /// again replaces it with a new instance.
        /// </summary>
        static ParameterSet form_ParameterSet;
        static CaliSet form_CaliSet;
        // 数据通讯
        static DataCom form_DataCom;
        static Real form_Real;
        static Turn2Data form_Turn2Data;

        private void LBL_REAL_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_InCom == 1)
            {
                MessageBox.Show("请先停止数据通讯，保存数据，切换后数据丢失.", "提示");
                return;
            }
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;
            // Already on live data, so nothing is rebuilt.
            if (ViewType_Now == 5)
                return;
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            if (ViewType_Now == 3)
                form_DataCom.Close();
            ViewType_Now = 5;

            // A new Real instance is made each time this tab is opened and gets the shared Modbus
            // object.
            form_Real = new Real();
            form_Real.FormBorderStyle = FormBorderStyle.None;
            form_Real.TopLevel = false;

            Panel_GN.Controls.Add(form_Real);
            form_Real.CComm_Modbus = _com_modbus;
            form_Real.Show();
        }

        private void LBL_REAL_MouseLeave(object sender, EventArgs e)
        {
            if (ViewType_Now == 5)
            {
                LBL_REAL.BackColor = Color.White;
                LBL_REAL.ForeColor = theColor;
            }
            else
            {
                LBL_REAL.BackColor = theColor;
                LBL_REAL.ForeColor = Color.White;
            }
        }

        private void LBL_REAL_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_REAL.BackColor = Color.White;
            LBL_REAL.ForeColor = theColor;
        }

        private void LBL_TURN_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_InCom == 1)
            {
                MessageBox.Show("请先停止数据通讯，保存数据，切换后数据丢失.", "提示");
                return;
            }
            LBL_REAL.BackColor = theColor;
            LBL_REAL.ForeColor = Color.White;
            LBL_SJTX.BackColor = theColor;
            LBL_SJTX.ForeColor = Color.White;
            LBL_BDSZ.BackColor = theColor;
            LBL_BDSZ.ForeColor = Color.White;
            LBL_GNSZ.BackColor = theColor;
            LBL_GNSZ.ForeColor = Color.White;
            LBL_CKSZ.BackColor = theColor;
            LBL_CKSZ.ForeColor = Color.White;
            LBL_TURN.BackColor = theColor;
            LBL_TURN.ForeColor = Color.White;

            if (ViewType_Now == 4)
                return;
            while (Panel_GN.Controls.Count > 0) Panel_GN.Controls[0].Dispose();

            if (ViewType_Now == 5)
                form_Real.Close();
            else if (ViewType_Now == 3)
                form_DataCom.Close();
            ViewType_Now = 4;

            // The conversion page is given neither the Modbus object nor _param.
            form_Turn2Data = new Turn2Data();
            form_Turn2Data.FormBorderStyle = FormBorderStyle.None;
            form_Turn2Data.TopLevel = false;

            Panel_GN.Controls.Add(form_Turn2Data);
            form_Turn2Data.Show();
        }

        private void LBL_TURN_MouseLeave(object sender, EventArgs e)
        {
            if(ViewType_Now == 4)
            {
                LBL_TURN.BackColor = Color.White;
                LBL_TURN.ForeColor = theColor;
            }
            else
            {
                LBL_TURN.BackColor = theColor;
                LBL_TURN.ForeColor = Color.White;
            }
        }

        private void LBL_TURN_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_TURN.BackColor = Color.White;
            LBL_TURN.ForeColor = theColor;
        }
    }
}
