using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANTALIO
{
    public class Turn2Data : Form
    {
        public Color theColor;

        public Turn2Data()
        {
            InitializeComponent();
            theColor = ColorTranslator.FromHtml("#577196");
        }

        private void Turn2Data_Load(object sender, EventArgs e)
        {
            LBL_FLOAT.BackColor = theColor;
            LBL_FLOAT.ForeColor = Color.White;

            LBL_INT.BackColor = theColor;
            LBL_INT.ForeColor = Color.White;

            LBL_RESULT.Text = "";
            LBL_INFO1.Text = "";
        }

        // 按调用返回的顺序显示十六进制字节
        private void ShowBytes(byte[] bytes)
        {
            LBL_RESULT.Text = BitConverter.ToString(bytes).Replace("-", " ");
            LBL_INFO1.ForeColor = theColor;
            LBL_INFO1.Text = "转换成功.";
        }

        private void LBL_FLOAT_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_FLOAT.BackColor = theColor;
            LBL_FLOAT.ForeColor = Color.White;
            LBL_RESULT.Text = "";
            LBL_INFO1.ForeColor = Color.Red;
            float fValue;
            if (!CArithmetic.isNumberic(TB_DATA.Text) || !float.TryParse(TB_DATA.Text, out fValue))
            {
                LBL_INFO1.Text = "请输入正确的浮点数.";
                return;
            }
            ShowBytes(CArithmetic.float2Byte(fValue));
        }

        private void LBL_FLOAT_MouseLeave(object sender, EventArgs e)
        {
            LBL_FLOAT.BackColor = theColor;
            LBL_FLOAT.ForeColor = Color.White;
        }

        private void LBL_FLOAT_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_FLOAT.BackColor = Color.White;
            LBL_FLOAT.ForeColor = theColor;
        }

        private void LBL_INT_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_INT.BackColor = theColor;
            LBL_INT.ForeColor = Color.White;
            LBL_RESULT.Text = "";
            LBL_INFO1.ForeColor = Color.Red;
            Int16 iValue;
            if (!CArithmetic.isNumberic(TB_DATA.Text) || !Int16.TryParse(TB_DATA.Text, out iValue))
            {
                LBL_INFO1.Text = "请输入整数, 范围 -32768 ~ 32767.";
                return;
            }
            ShowBytes(CArithmetic.Value2Byte(iValue));
        }

        private void LBL_INT_MouseLeave(object sender, EventArgs e)
        {
            LBL_INT.BackColor = theColor;
            LBL_INT.ForeColor = Color.White;
        }

        private void LBL_INT_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_INT.BackColor = Color.White;
            LBL_INT.ForeColor = theColor;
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
            this.label1 = new System.Windows.Forms.Label();
            this.TB_DATA = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.LBL_RESULT = new System.Windows.Forms.Label();
            this.LBL_INFO1 = new System.Windows.Forms.Label();
            this.LBL_FLOAT = new System.Windows.Forms.Label();
            this.LBL_INT = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.TB_DATA);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.LBL_RESULT);
            this.groupBox1.Controls.Add(this.LBL_INFO1);
            this.groupBox1.Controls.Add(this.LBL_FLOAT);
            this.groupBox1.Controls.Add(this.LBL_INT);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1188, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据转换";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "数值";
            // 
            // TB_DATA
            // 
            this.TB_DATA.Location = new System.Drawing.Point(137, 57);
            this.TB_DATA.Name = "TB_DATA";
            this.TB_DATA.Size = new System.Drawing.Size(200, 34);
            this.TB_DATA.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 27);
            this.label2.TabIndex = 3;
            this.label2.Text = "字节";
            // 
            // LBL_RESULT
            // 
            this.LBL_RESULT.AutoSize = true;
            this.LBL_RESULT.Location = new System.Drawing.Point(137, 122);
            this.LBL_RESULT.Name = "LBL_RESULT";
            this.LBL_RESULT.Size = new System.Drawing.Size(67, 27);
            this.LBL_RESULT.TabIndex = 4;
            this.LBL_RESULT.Text = "label3";
            // 
            // LBL_INFO1
            // 
            this.LBL_INFO1.AutoSize = true;
            this.LBL_INFO1.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_INFO1.Location = new System.Drawing.Point(58, 198);
            this.LBL_INFO1.Name = "LBL_INFO1";
            this.LBL_INFO1.Size = new System.Drawing.Size(67, 25);
            this.LBL_INFO1.TabIndex = 5;
            this.LBL_INFO1.Text = "label4";
            // 
            // LBL_FLOAT
            // 
            this.LBL_FLOAT.Location = new System.Drawing.Point(833, 191);
            this.LBL_FLOAT.Name = "LBL_FLOAT";
            this.LBL_FLOAT.Size = new System.Drawing.Size(110, 32);
            this.LBL_FLOAT.TabIndex = 6;
            this.LBL_FLOAT.Text = "浮点数";
            this.LBL_FLOAT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_FLOAT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_FLOAT_MouseDown);
            this.LBL_FLOAT.MouseLeave += new System.EventHandler(this.LBL_FLOAT_MouseLeave);
            this.LBL_FLOAT.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_FLOAT_MouseMove);
            // 
            // LBL_INT
            // 
            this.LBL_INT.Location = new System.Drawing.Point(997, 191);
            this.LBL_INT.Name = "LBL_INT";
            this.LBL_INT.Size = new System.Drawing.Size(110, 32);
            this.LBL_INT.TabIndex = 7;
            this.LBL_INT.Text = "整数";
            this.LBL_INT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_INT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_INT_MouseDown);
            this.LBL_INT.MouseLeave += new System.EventHandler(this.LBL_INT_MouseLeave);
            this.LBL_INT.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_INT_MouseMove);
            // 
            // Turn2Data
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1212, 642);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Turn2Data";
            this.Text = "Turn2Data";
            this.Load += new System.EventHandler(this.Turn2Data_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_DATA;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LBL_RESULT;
        private System.Windows.Forms.Label LBL_INFO1;
        private System.Windows.Forms.Label LBL_FLOAT;
        private System.Windows.Forms.Label LBL_INT;
    }
}
