/*
 * Edits the serial-port settings and hands the result back through the ParamChanged event.
 * CommParam is a struct, so the constructor keeps its own copy, and edits reach the caller only
 * through the event arguments. On load, the port goes into a text box, the baud rate is matched by
 * text in its list, and parity and stop bits are set by index. On Save, the port number is checked
 * first, the three combo boxes are then copied in, and the event is raised last.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace LANTALIO
{
    public class ComSet : Form
    {
        /// <summary>
        /// Carries the saved parameter set to ParamChanged handlers.
        /// </summary>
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

        /// <summary>
        /// Raised only after a successful save, with this form as sender.
        /// </summary>
        protected virtual void OnParamChanged(ParamChangedEventArgs e)
        {
            ParamChanged(this, e);
        }

        public Color theColor;

        //参数
        private CommParam _param;

        /// <summary>
        /// The struct is copied here, so the caller's own CommParam is untouched until it handles
        /// ParamChanged.
        /// </summary>
        public ComSet(CommParam param)
        {
            InitializeComponent();
            theColor = ColorTranslator.FromHtml("#577196");
            _param = param;
        }

        private void ComSet_Load(object sender, EventArgs e)
        {
            LBL_SAVE.BackColor = theColor;
            LBL_SAVE.ForeColor = Color.White;

            TB_COM.Text = _param.m_ComPort.ToString();
            // IndexOf returns -1 when the stored rate is not one of the five listed, which leaves
            // nothing selected.
            CBB_BAUD.SelectedIndex = CBB_BAUD.Items.IndexOf(_param.m_Baudrate.ToString());
            // The Parity value is used as the list index. The items are in the order of None, Odd,
            // Even, which are 0, 1, 2 in Parity.
            COMBOBOX_JY.SelectedIndex = (int)_param.m_Parity;
            // m_Stop holds a list index (0 for one bit, 1 for two), not a StopBits value.
            COMBOBOX_STOP.SelectedIndex = _param.m_Stop;
            LBL_INFO1.Text = "";
        }

        private void LBL_SAVE_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_SAVE.BackColor = theColor;
            LBL_SAVE.ForeColor = Color.White;
            LBL_INFO1.ForeColor = Color.Red;
            // The checks run in order, and any failure returns before _param changes or the event
            // fires. Int16.TryParse rejects "40000", and the last check rejects "0" and "-3".
            if (!CArithmetic.isNumberic(TB_COM.Text))
            {
                LBL_INFO1.Text = "端口号应为数字.";
                return;
            }
            Int16 iCom;
            if (!Int16.TryParse(TB_COM.Text, out iCom))
            {
                LBL_INFO1.Text = "端口号格式错误.";
                return;
            }
            if (iCom < 1)
            {
                LBL_INFO1.Text = "端口号应大于 0.";
                return;
            }

            _param.m_ComPort = iCom;
            // Parses the selected text, for example "115200", into an int.
            _param.m_Baudrate = int.Parse(CBB_BAUD.Text);
            _param.m_Parity = (Parity)COMBOBOX_JY.SelectedIndex;
            _param.m_Stop = COMBOBOX_STOP.SelectedIndex;

            LBL_INFO1.ForeColor = theColor;
            LBL_INFO1.Text = "保存串口设置成功.";

            // The event arguments get a copy of the saved struct.
            ParamChangedEventArgs res = new ParamChangedEventArgs();
            res.EParam = _param;
            OnParamChanged(res);
        }

        private void LBL_SAVE_MouseLeave(object sender, EventArgs e)
        {
            LBL_SAVE.BackColor = theColor;
            LBL_SAVE.ForeColor = Color.White;
        }

        private void LBL_SAVE_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_SAVE.BackColor = Color.White;
            LBL_SAVE.ForeColor = theColor;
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TB_COM = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CBB_BAUD = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.COMBOBOX_JY = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.COMBOBOX_STOP = new System.Windows.Forms.ComboBox();
            this.LBL_INFO1 = new System.Windows.Forms.Label();
            this.LBL_SAVE = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.TB_COM);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.CBB_BAUD);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.COMBOBOX_JY);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.COMBOBOX_STOP);
            this.groupBox1.Controls.Add(this.LBL_INFO1);
            this.groupBox1.Controls.Add(this.LBL_SAVE);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1188, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "串口设置";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(58, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 27);
            this.label3.TabIndex = 1;
            this.label3.Text = "端口号";
            // 
            // TB_COM
            // 
            this.TB_COM.Location = new System.Drawing.Point(137, 57);
            this.TB_COM.Name = "TB_COM";
            this.TB_COM.Size = new System.Drawing.Size(121, 34);
            this.TB_COM.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(317, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 27);
            this.label1.TabIndex = 3;
            this.label1.Text = "波特率";
            // 
            // CBB_BAUD
            // 
            this.CBB_BAUD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            this.CBB_BAUD.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(317, 121);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 27);
            this.label6.TabIndex = 5;
            this.label6.Text = "校验";
            // 
            // COMBOBOX_JY
            // 
            this.COMBOBOX_JY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_JY.FormattingEnabled = true;
            this.COMBOBOX_JY.Items.AddRange(new object[] {
            "无校验",
            "奇校验",
            "偶校验"});
            this.COMBOBOX_JY.Location = new System.Drawing.Point(412, 116);
            this.COMBOBOX_JY.Name = "COMBOBOX_JY";
            this.COMBOBOX_JY.Size = new System.Drawing.Size(121, 35);
            this.COMBOBOX_JY.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 27);
            this.label2.TabIndex = 7;
            this.label2.Text = "停止位";
            // 
            // COMBOBOX_STOP
            // 
            this.COMBOBOX_STOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.COMBOBOX_STOP.FormattingEnabled = true;
            this.COMBOBOX_STOP.Items.AddRange(new object[] {
            "1位",
            "2位"});
            this.COMBOBOX_STOP.Location = new System.Drawing.Point(137, 116);
            this.COMBOBOX_STOP.Name = "COMBOBOX_STOP";
            this.COMBOBOX_STOP.Size = new System.Drawing.Size(121, 35);
            this.COMBOBOX_STOP.TabIndex = 8;
            // 
            // LBL_INFO1
            // 
            this.LBL_INFO1.AutoSize = true;
            this.LBL_INFO1.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_INFO1.Location = new System.Drawing.Point(58, 198);
            this.LBL_INFO1.Name = "LBL_INFO1";
            this.LBL_INFO1.Size = new System.Drawing.Size(67, 25);
            this.LBL_INFO1.TabIndex = 9;
            this.LBL_INFO1.Text = "label4";
            // 
            // LBL_SAVE
            // 
            this.LBL_SAVE.Location = new System.Drawing.Point(997, 191);
            this.LBL_SAVE.Name = "LBL_SAVE";
            this.LBL_SAVE.Size = new System.Drawing.Size(110, 32);
            this.LBL_SAVE.TabIndex = 10;
            this.LBL_SAVE.Text = "保存";
            this.LBL_SAVE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_SAVE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_SAVE_MouseDown);
            this.LBL_SAVE.MouseLeave += new System.EventHandler(this.LBL_SAVE_MouseLeave);
            this.LBL_SAVE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_SAVE_MouseMove);
            // 
            // ComSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1212, 642);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ComSet";
            this.Text = "ComSet";
            this.Load += new System.EventHandler(this.ComSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TB_COM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CBB_BAUD;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox COMBOBOX_JY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox COMBOBOX_STOP;
        private System.Windows.Forms.Label LBL_INFO1;
        private System.Windows.Forms.Label LBL_SAVE;
    }
}
