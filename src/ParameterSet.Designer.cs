using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace LANTALIO
{
    public class ParameterSet : Form
    {
        public class ParamChangedEventArgs : EventArgs
        {
            private CommParam eParam;
            public CommParam EParam
            {
                get { return eParam; }
                set { eParam = value; }
            }
        }

        public delegate void ParamChangedEventHandler(object sender, ParamChangedEventArgs e);

        public event ParamChangedEventHandler ParamChanged;

        protected virtual void OnParamChanged(ParamChangedEventArgs e)
        {
            ParamChanged(this, e);
        }

        private CComm_Modbus _com_modbus;

        public Color theColor;
        public byte isInit = 0;

        //参数
        private CommParam _param;

        public CommParam CommParam
        {
            set { _param = value; }
        }

        //通讯口
        public CComPort _comPort;

        public CComPort Comm_Port
        {
            set { _comPort = value; }
        }
        //modbus
        public CComm_Modbus CComm_Modbus
        {
            set { _com_modbus = value; }
        }
        public ParameterSet()
        {
            InitializeComponent();
            isInit = 0;
            theColor = ColorTranslator.FromHtml("#577196");
            _param = new CommParam();
            _param.m_ParameterCfg = new ParameterCfg();
        }

        private void ParameterSet_Load(object sender, EventArgs e)
        {
            LBL_MODIFYREAD.BackColor = theColor;
            LBL_MODIFYREAD.ForeColor = Color.White;

            LBL_MODIFYSET.BackColor = theColor;
            LBL_MODIFYSET.ForeColor = Color.White;

            LBL_RESET.BackColor = theColor;
            LBL_RESET.ForeColor = Color.White;

            if (_param.m_ParameterCfg.s16Baud > 4)
            {
                _param.m_ParameterCfg.s16Baud = 0;
            }

            if (_param.m_ParameterCfg.s16Addr == 0 || _param.m_ParameterCfg.s16Addr > 247)
            {
                _param.m_ParameterCfg.s16Addr = 1;
            }

            if (_param.m_ParameterCfg.m_Stop > 1)
            {
                _param.m_ParameterCfg.m_Stop = 0;
            }

            if (_param.m_ParameterCfg.m_Parity > 2)
            {
                _param.m_ParameterCfg.m_Parity = 0;
            }

            CBB_BAUD.SelectedIndex = _param.m_ParameterCfg.s16Baud;
            TB_ADDR.Text = _param.m_ParameterCfg.s16Addr.ToString();
            TB_TEMP.Text = (_param.m_ParameterCfg.s16TempModify * 0.1).ToString();
            TB_HUM.Text = (_param.m_ParameterCfg.s16HumModify * 0.1).ToString();
            COMBOBOX_STOP.SelectedIndex = _param.m_ParameterCfg.m_Stop;
            COMBOBOX_JY.SelectedIndex = _param.m_ParameterCfg.m_Parity;
            LBL_INFO1.Text = "";
            isInit = 1;
        }

        private void LBL_MODIFYREAD_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_MODIFYREAD.BackColor = theColor;
            LBL_MODIFYREAD.ForeColor = Color.White;
            LBL_INFO1.Text = "";

            ParameterCfg ecfg_tmp;
            if (_com_modbus.GetDeviceType() == DeviceType.DT_TH5)
            {
                //湿温修正 设计为输入寄存器模块参数
                InputCfg_TH5 input_cfg;
                if (_com_modbus.GetComnCfg_TH5(out ecfg_tmp) && _com_modbus.GetInputCfg_TH5(out input_cfg))//读取输入寄存器
                {
                    ecfg_tmp.s16TempModify = input_cfg.sTempB;
                    ecfg_tmp.s16HumModify = input_cfg.sHumB;
                    Form1._param.m_ParameterCfg = ecfg_tmp;
                    _param.m_ParameterCfg = ecfg_tmp;
                    LBL_INFO1.Text = "TH5 设备读取参数成功.";
                    LBL_INFO1.ForeColor = theColor;
                }
                else
                {
                    LBL_INFO1.Text = "TH5 设备读取参数失败.";
                    LBL_INFO1.ForeColor = theColor;
                    return;
                }
            }
            else if (_com_modbus.GetParameter(out ecfg_tmp))
            {
                Form1._param.m_ParameterCfg = ecfg_tmp;
                _param.m_ParameterCfg = ecfg_tmp;
                LBL_INFO1.Text = "读取参数成功.";
                LBL_INFO1.ForeColor = theColor;
            }
            else
            {
                LBL_INFO1.Text = "读取参数失败.";
                LBL_INFO1.ForeColor = theColor;
                return;
            }

            TB_TEMP.Text = (_param.m_ParameterCfg.s16TempModify * 0.1).ToString();
            TB_HUM.Text = (_param.m_ParameterCfg.s16HumModify * 0.1).ToString();
            COMBOBOX_STOP.SelectedIndex = _param.m_ParameterCfg.m_Stop;
            COMBOBOX_JY.SelectedIndex = _param.m_ParameterCfg.m_Parity;
            CBB_BAUD.SelectedIndex = _param.m_ParameterCfg.s16Baud;
            TB_ADDR.Text = _param.m_ParameterCfg.s16Addr.ToString();
        }

        private void LBL_MODIFYREAD_MouseLeave(object sender, EventArgs e)
        {
            LBL_MODIFYREAD.BackColor = theColor;
            LBL_MODIFYREAD.ForeColor = Color.White;
        }

        private void LBL_MODIFYREAD_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_MODIFYREAD.BackColor = Color.White;
            LBL_MODIFYREAD.ForeColor = theColor;
        }

        private void LBL_MODIFYSET_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_MODIFYSET.BackColor = theColor;
            LBL_MODIFYSET.ForeColor = Color.White;
            LBL_INFO1.Text = "";
            bool ret = false;
            if (_com_modbus.GetDeviceType() == DeviceType.DT_TH5)
            {
                //设置修正到 输入寄存器
                ret = _com_modbus.SetInputCfg_TH5(_param.m_ParameterCfg);
                if (ret)
                {
                    ret = _com_modbus.SetParameter_TH5(_param.m_ParameterCfg);
                }

            }
            else
            {
                ret = _com_modbus.SetParameter(_param.m_ParameterCfg);
            }

            if (ret == false)
            {
                LBL_INFO1.ForeColor = theColor;
                LBL_INFO1.Text = "设置参数失败.";
                return;
            }

            LBL_INFO1.ForeColor = theColor;
            LBL_INFO1.Text = "设置参数成功.";

            _param.m_Addr = _param.m_ParameterCfg.s16Addr;

            if (_param.m_ParameterCfg.s16Baud == 0)
            {
                _param.m_Baudrate = 9600;
            }
            else if (_param.m_ParameterCfg.s16Baud == 1)
            {
                _param.m_Baudrate = 19200;
            }
            else if (_param.m_ParameterCfg.s16Baud == 2)
            {
                _param.m_Baudrate = 38400;
            }
            else if (_param.m_ParameterCfg.s16Baud == 3)
            {
                _param.m_Baudrate = 57600;
            }
            else if (_param.m_ParameterCfg.s16Baud == 4)
            {
                _param.m_Baudrate = 115200;
            }

            _param.m_Stop = _param.m_ParameterCfg.m_Stop;

            switch (_param.m_ParameterCfg.m_Parity)
            {
                case 0:
                    _param.m_Parity = System.IO.Ports.Parity.None;
                    break;
                case 1:
                    _param.m_Parity = System.IO.Ports.Parity.Odd;
                    break;
                case 2:
                    _param.m_Parity = System.IO.Ports.Parity.Even;
                    break;
                default:
                    _param.m_Parity = System.IO.Ports.Parity.None;
                    break;
            }

            ParamChangedEventArgs res = new ParamChangedEventArgs();
            res.EParam = _param;
            OnParamChanged(res);
        }

        private void LBL_MODIFYSET_MouseLeave(object sender, EventArgs e)
        {
            LBL_MODIFYSET.BackColor = theColor;
            LBL_MODIFYSET.ForeColor = Color.White;
        }

        private void LBL_MODIFYSET_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_MODIFYSET.BackColor = Color.White;
            LBL_MODIFYSET.ForeColor = theColor;
        }

        private void TB_ADDR_TextChanged(object sender, EventArgs e)
        {
            if (isInit == 0)
            {
                return;
            }
            LBL_INFO1.Text = "";
            if (!CArithmetic.isNumberic(TB_ADDR.Text))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "地址应为数字.";
                return;
            }

            Int16 iWX;
            if (!Int16.TryParse(TB_ADDR.Text, out iWX))
            {
                LBL_INFO1.Text = "地址格式错误.";
                return;
            }
            if (iWX > 247 || iWX < 1)
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "地址范围 1 ~ 247.";
                return;
            }
            _param.m_ParameterCfg.s16Addr = Int16.Parse(TB_ADDR.Text);
        }

        private void TB_TEMP_TextChanged(object sender, EventArgs e)
        {
            if (isInit == 0)
            {
                return;
            }
            LBL_INFO1.Text = "";
            if (!CArithmetic.isNumberic(TB_TEMP.Text))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "温度修正应为数字.";
                return;
            }
            float fPress;
            if (!float.TryParse(TB_TEMP.Text, out fPress))
            {
                LBL_INFO1.Text = "温度修正格式错误.";
                return;
            }

            if ((fPress > 100) || (fPress < -100))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "温度修正范围 -100 ~ 100.";
                return;
            }
            float fm = float.Parse(TB_TEMP.Text) * 10;
            Int16 m = (Int16)fm;
            _param.m_ParameterCfg.s16TempModify = m;
        }

        private void TB_HUM_TextChanged(object sender, EventArgs e)
        {
            if (isInit == 0)
            {
                return;
            }
            LBL_INFO1.Text = "";
            if (!CArithmetic.isNumberic(TB_HUM.Text))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "湿度修正应为数字.";
                return;
            }
            float fPress;
            if (!float.TryParse(TB_HUM.Text, out fPress))
            {
                LBL_INFO1.Text = "湿度修正格式错误.";
                return;
            }

            if ((fPress > 100) || (fPress < -100))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "湿度修正范围 -100 ~ 100.";
                return;
            }
            float fm = float.Parse(TB_HUM.Text) * 10;
            Int16 m = (Int16)fm;
            _param.m_ParameterCfg.s16HumModify = m;
        }

        private void CBB_BAUD_SelectedIndexChanged(object sender, EventArgs e)
        {
            _param.m_ParameterCfg.s16Baud = (Int16)CBB_BAUD.SelectedIndex;
        }

        private void LBL_RESET_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_RESET.BackColor = theColor;
            LBL_RESET.ForeColor = Color.White;
            LBL_INFO1.ForeColor = Color.Black;
            LBL_INFO1.Text = "正在智能复位中..";

            if (_comPort == null)
            {
                LBL_INFO1.Text = "调整正确的端口号，重新保存串口设置!";
                return;
            }

            int[] baudrate = new int[5];
            baudrate[0] = 9600;
            baudrate[1] = 19200;
            baudrate[2] = 38400;
            baudrate[3] = 57600;
            baudrate[4] = 115200;

            Parity[] eB = new Parity[3];
            eB[0] = Parity.None;
            eB[1] = Parity.Odd;
            eB[2] = Parity.Even;

            StopBits[] eS = new StopBits[2];
            eS[0] = StopBits.One;
            eS[1] = StopBits.Two;
            progressBar1.Visible = true;
            progressBar1.Value = 0;
            progressBar1.Maximum = 90;
            progressBar1.Minimum = 0;
            progressBar1.Step = 3;
            for (int i = 0; i < baudrate.Length; i++)
                for (int j = 0; j < eB.Length; j++)
                    for (int k = 0; k < eS.Length; k++)
                    {
                        _comPort.Close();
                        if (_comPort.Open(_param.m_ComPort, baudrate[i], eB[j], 8, eS[k]))
                        {
                            ParameterCfg ecfg_tmp;
                            bool isTH5 = false;
                            bool isSuccess = false;
                            if (_com_modbus.GetParameter(out ecfg_tmp))
                            {
                                isSuccess = true;
                                if (_com_modbus.IsTH5Device())
                                {
                                    isTH5 = true;
                                }
                            }
                            if (isSuccess)
                            {
                                ecfg_tmp.s16Addr = 0x0001;
                                ecfg_tmp.s16Baud = 0;
                                ecfg_tmp.m_Parity = 0; //无奇偶校验
                                ecfg_tmp.m_Stop = 0;//1位
                                ecfg_tmp.s16TempModify = 0;
                                ecfg_tmp.s16HumModify = 0;
                                bool ret = false;
                                if (isTH5)
                                {
                                    ret = _com_modbus.SetInputCfg_TH5(ecfg_tmp);
                                    if (ret)
                                    {
                                        ret = _com_modbus.SetParameter_TH5(ecfg_tmp);
                                    }
                                }
                                else
                                {
                                    ret = _com_modbus.SetParameter(ecfg_tmp);
                                }

                                if (ret)
                                {
                                    TB_ADDR.Text = ecfg_tmp.s16Addr.ToString();
                                    CBB_BAUD.SelectedIndex = ecfg_tmp.s16Baud;//9600波特
                                    COMBOBOX_STOP.SelectedIndex = ecfg_tmp.m_Stop;
                                    COMBOBOX_JY.SelectedIndex = ecfg_tmp.m_Parity;
                                    TB_TEMP.Text = ecfg_tmp.s16TempModify.ToString();
                                    TB_HUM.Text = ecfg_tmp.s16HumModify.ToString();
                                    LBL_INFO1.ForeColor = Color.Green;
                                    //设置当前界面参数
                                    _param.m_ParameterCfg = ecfg_tmp;

                                    progressBar1.Value = 90;
                                    progressBar1.Visible = false;

                                    LBL_INFO1.Text = "设置成功！";
                                    //通讯参数变化
                                    _param.m_Addr = 0x0001;
                                    _param.m_Baudrate = 9600;
                                    _param.m_Stop = 0;
                                    _param.m_Parity = System.IO.Ports.Parity.None;
                                    //调用外部参数改变函数
                                    ParamChangedEventArgs res = new ParamChangedEventArgs();
                                    res.EParam = _param;
                                    OnParamChanged(res);
                                    return;
                                }
                                LBL_INFO1.Text = "设置失败!";
                                progressBar1.Value = 90;
                                Thread.Sleep(200);
                                progressBar1.Visible = false;
                                return;
                            }
                        }
                        Thread.Sleep(200);
                        progressBar1.PerformStep();
                    }
            progressBar1.Value = 90;
            Thread.Sleep(200);
            progressBar1.Visible = false;
            // No device answered: the port goes back to the saved settings.
            _comPort.Open(_param.m_ComPort, _param.m_Baudrate, _param.m_Parity, _param.m_Stop);
            LBL_INFO1.Text = "识别失败!";
        }

        private void LBL_RESET_MouseLeave(object sender, EventArgs e)
        {
            LBL_RESET.BackColor = theColor;
            LBL_RESET.ForeColor = Color.White;
        }

        private void LBL_RESET_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_RESET.BackColor = Color.White;
            LBL_RESET.ForeColor = theColor;
        }

        private void COMBOBOX_STOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            _param.m_ParameterCfg.m_Stop = (Int16)COMBOBOX_STOP.SelectedIndex;
        }

        private void COMBOBOX_JY_SelectedIndexChanged(object sender, EventArgs e)
        {
            _param.m_ParameterCfg.m_Parity = (Int16)COMBOBOX_JY.SelectedIndex;
        }

        #region Windows 窗体设计器生成的代码

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TB_ADDR = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LBL_INFO1 = new System.Windows.Forms.Label();
            this.LBL_MODIFYSET = new System.Windows.Forms.Label();
            this.LBL_MODIFYREAD = new System.Windows.Forms.Label();
            this.TB_HUM = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TB_TEMP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.COMBOBOX_JY = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.COMBOBOX_STOP = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.LBL_RESET = new System.Windows.Forms.Label();
            this.CBB_BAUD = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TB_ADDR
            // 
            this.TB_ADDR.Location = new System.Drawing.Point(137, 57);
            this.TB_ADDR.Name = "TB_ADDR";
            this.TB_ADDR.Size = new System.Drawing.Size(121, 34);
            this.TB_ADDR.TabIndex = 12;
            this.TB_ADDR.TextChanged += new System.EventHandler(this.TB_ADDR_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(58, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 27);
            this.label3.TabIndex = 11;
            this.label3.Text = "地址";
            // 
            // LBL_INFO1
            // 
            this.LBL_INFO1.AutoSize = true;
            this.LBL_INFO1.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_INFO1.Location = new System.Drawing.Point(58, 198);
            this.LBL_INFO1.Name = "LBL_INFO1";
            this.LBL_INFO1.Size = new System.Drawing.Size(67, 25);
            this.LBL_INFO1.TabIndex = 16;
            this.LBL_INFO1.Text = "label4";
            // 
            // LBL_MODIFYSET
            // 
            this.LBL_MODIFYSET.Location = new System.Drawing.Point(997, 191);
            this.LBL_MODIFYSET.Name = "LBL_MODIFYSET";
            this.LBL_MODIFYSET.Size = new System.Drawing.Size(110, 32);
            this.LBL_MODIFYSET.TabIndex = 17;
            this.LBL_MODIFYSET.Text = "写入";
            this.LBL_MODIFYSET.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_MODIFYSET.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_MODIFYSET_MouseDown);
            this.LBL_MODIFYSET.MouseLeave += new System.EventHandler(this.LBL_MODIFYSET_MouseLeave);
            this.LBL_MODIFYSET.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_MODIFYSET_MouseMove);
            // 
            // LBL_MODIFYREAD
            // 
            this.LBL_MODIFYREAD.Location = new System.Drawing.Point(833, 191);
            this.LBL_MODIFYREAD.Name = "LBL_MODIFYREAD";
            this.LBL_MODIFYREAD.Size = new System.Drawing.Size(110, 32);
            this.LBL_MODIFYREAD.TabIndex = 16;
            this.LBL_MODIFYREAD.Text = "读取";
            this.LBL_MODIFYREAD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_MODIFYREAD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_MODIFYREAD_MouseDown);
            this.LBL_MODIFYREAD.MouseLeave += new System.EventHandler(this.LBL_MODIFYREAD_MouseLeave);
            this.LBL_MODIFYREAD.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_MODIFYREAD_MouseMove);
            // 
            // TB_HUM
            // 
            this.TB_HUM.Location = new System.Drawing.Point(997, 57);
            this.TB_HUM.Name = "TB_HUM";
            this.TB_HUM.Size = new System.Drawing.Size(110, 34);
            this.TB_HUM.TabIndex = 18;
            this.TB_HUM.TextChanged += new System.EventHandler(this.TB_HUM_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(889, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 27);
            this.label5.TabIndex = 17;
            this.label5.Text = "湿度修正";
            // 
            // TB_TEMP
            // 
            this.TB_TEMP.Location = new System.Drawing.Point(700, 57);
            this.TB_TEMP.Name = "TB_TEMP";
            this.TB_TEMP.Size = new System.Drawing.Size(110, 34);
            this.TB_TEMP.TabIndex = 16;
            this.TB_TEMP.TextChanged += new System.EventHandler(this.TB_TEMP_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(586, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 27);
            this.label4.TabIndex = 12;
            this.label4.Text = "温度修正";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.COMBOBOX_JY);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.COMBOBOX_STOP);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.LBL_RESET);
            this.groupBox1.Controls.Add(this.CBB_BAUD);
            this.groupBox1.Controls.Add(this.LBL_INFO1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.LBL_MODIFYSET);
            this.groupBox1.Controls.Add(this.LBL_MODIFYREAD);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.TB_ADDR);
            this.groupBox1.Controls.Add(this.TB_HUM);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.TB_TEMP);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1188, 242);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "参数设置";
            // 
            // COMBOBOX_JY
            // 
            this.COMBOBOX_JY.FormattingEnabled = true;
            this.COMBOBOX_JY.Items.AddRange(new object[] {
            "无校验",
            "奇校验",
            "偶校验"});
            this.COMBOBOX_JY.Location = new System.Drawing.Point(412, 116);
            this.COMBOBOX_JY.Name = "COMBOBOX_JY";
            this.COMBOBOX_JY.Size = new System.Drawing.Size(121, 35);
            this.COMBOBOX_JY.TabIndex = 25;
            this.COMBOBOX_JY.SelectedIndexChanged += new System.EventHandler(this.COMBOBOX_JY_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(317, 121);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 27);
            this.label6.TabIndex = 24;
            this.label6.Text = "校验";
            // 
            // COMBOBOX_STOP
            // 
            this.COMBOBOX_STOP.FormattingEnabled = true;
            this.COMBOBOX_STOP.Items.AddRange(new object[] {
            "1位",
            "2位"});
            this.COMBOBOX_STOP.Location = new System.Drawing.Point(137, 116);
            this.COMBOBOX_STOP.Name = "COMBOBOX_STOP";
            this.COMBOBOX_STOP.Size = new System.Drawing.Size(121, 35);
            this.COMBOBOX_STOP.TabIndex = 23;
            this.COMBOBOX_STOP.SelectedIndexChanged += new System.EventHandler(this.COMBOBOX_STOP_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 27);
            this.label2.TabIndex = 22;
            this.label2.Text = "停止位";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(342, 198);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(191, 23);
            this.progressBar1.TabIndex = 21;
            this.progressBar1.Visible = false;
            // 
            // LBL_RESET
            // 
            this.LBL_RESET.Location = new System.Drawing.Point(671, 191);
            this.LBL_RESET.Name = "LBL_RESET";
            this.LBL_RESET.Size = new System.Drawing.Size(110, 32);
            this.LBL_RESET.TabIndex = 20;
            this.LBL_RESET.Text = "智能复位";
            this.LBL_RESET.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_RESET.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_RESET_MouseDown);
            this.LBL_RESET.MouseLeave += new System.EventHandler(this.LBL_RESET_MouseLeave);
            this.LBL_RESET.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_RESET_MouseMove);
            // 
            // CBB_BAUD
            // 
            this.CBB_BAUD.FormattingEnabled = true;
            this.CBB_BAUD.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.CBB_BAUD.Location = new System.Drawing.Point(412, 56);
            this.CBB_BAUD.Name = "CBB_BAUD";
            this.CBB_BAUD.Size = new System.Drawing.Size(121, 35);
            this.CBB_BAUD.TabIndex = 19;
            this.CBB_BAUD.SelectedIndexChanged += new System.EventHandler(this.CBB_BAUD_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(317, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 27);
            this.label1.TabIndex = 13;
            this.label1.Text = "波特率";
            // 
            // ParameterSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1212, 642);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ParameterSet";
            this.Text = "ParameterSet";
            this.Load += new System.EventHandler(this.ParameterSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox TB_ADDR;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TB_HUM;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TB_TEMP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label LBL_INFO1;
        private System.Windows.Forms.Label LBL_MODIFYSET;
        private System.Windows.Forms.Label LBL_MODIFYREAD;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CBB_BAUD;
        private System.Windows.Forms.Label LBL_RESET;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox COMBOBOX_STOP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox COMBOBOX_JY;
        private System.Windows.Forms.Label label6;
    }
}
