using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANTALIO
{
    public class Real : Form
    {
        private CComm_Modbus _com_modbus;

        public Color theColor;

        //modbus
        public CComm_Modbus CComm_Modbus
        {
            set { _com_modbus = value; }
        }

        public Real()
        {
            InitializeComponent();
            theColor = ColorTranslator.FromHtml("#577196");
        }

        private void Real_Load(object sender, EventArgs e)
        {
            LBL_TEMP.ForeColor = theColor;
            LBL_HUM.ForeColor = theColor;
            LBL_INFO1.Text = "";
            timer1.Start();
        }

        // 定时读取温湿度
        private void timer1_Tick(object sender, EventArgs e)
        {
            Int16 Temp, Hum;
            if (_com_modbus.ReadTH((byte)Form1._param.m_Addr, out Temp, out Hum) == 1)
            {
                LBL_TEMP.Text = (Temp * 0.1).ToString("F1") + " ℃";
                LBL_HUM.Text = (Hum * 0.1).ToString("F1") + " %RH";
                LBL_INFO1.Text = "";
            }
            else
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "读取数据失败.";
            }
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
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LBL_TEMP = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LBL_HUM = new System.Windows.Forms.Label();
            this.LBL_INFO1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.LBL_TEMP);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.LBL_HUM);
            this.groupBox1.Controls.Add(this.LBL_INFO1);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1188, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "实时数据";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "温度";
            // 
            // LBL_TEMP
            // 
            this.LBL_TEMP.Font = new System.Drawing.Font("微软雅黑", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_TEMP.Location = new System.Drawing.Point(137, 45);
            this.LBL_TEMP.Name = "LBL_TEMP";
            this.LBL_TEMP.Size = new System.Drawing.Size(300, 55);
            this.LBL_TEMP.TabIndex = 2;
            this.LBL_TEMP.Text = "-- ℃";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(586, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 27);
            this.label2.TabIndex = 3;
            this.label2.Text = "湿度";
            // 
            // LBL_HUM
            // 
            this.LBL_HUM.Font = new System.Drawing.Font("微软雅黑", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_HUM.Location = new System.Drawing.Point(665, 45);
            this.LBL_HUM.Name = "LBL_HUM";
            this.LBL_HUM.Size = new System.Drawing.Size(300, 55);
            this.LBL_HUM.TabIndex = 4;
            this.LBL_HUM.Text = "-- %RH";
            // 
            // LBL_INFO1
            // 
            this.LBL_INFO1.AutoSize = true;
            this.LBL_INFO1.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_INFO1.Location = new System.Drawing.Point(58, 198);
            this.LBL_INFO1.Name = "LBL_INFO1";
            this.LBL_INFO1.Size = new System.Drawing.Size(67, 25);
            this.LBL_INFO1.TabIndex = 5;
            this.LBL_INFO1.Text = "label3";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Real
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1212, 642);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Real";
            this.Text = "Real";
            this.Load += new System.EventHandler(this.Real_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LBL_TEMP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LBL_HUM;
        private System.Windows.Forms.Label LBL_INFO1;
        private System.Windows.Forms.Timer timer1;
    }
}
