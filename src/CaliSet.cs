/*
 * Shows and edits the ten calibration values held in Form1._param.m_BDCfg. Each stored Int16 is
 * shown divided by ten with one decimal place, and each typed value is multiplied by ten before it
 * is written back over Modbus. _boxes and _labels list the controls in BDCfg field order, so
 * ShowCfg, GetValue and the write handler all use the same index for the same field. The
 * CComm_Modbus setter must be called before Read or Write is pressed. The shared config is
 * replaced only after a successful device read or write.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANTALIO
{
    public class CaliSet : Form
    {
        /// <summary>
        /// Modbus link supplied by the CComm_Modbus setter. Both the read and write handlers call
        /// through it.
        /// </summary>
        private CComm_Modbus _com_modbus;

        /// <summary>
        /// Accent color for the label-buttons at rest and for success messages.
        /// </summary>
        public Color theColor;

        // 与 BDCfg 字段顺序一致的输入框及其名称
        private TextBox[] _boxes;
        /// <summary>
        /// Captions paired with _boxes by index. GetValue puts the caption text in front of its
        /// error messages.
        /// </summary>
        private Label[] _labels;

        //modbus
        public CComm_Modbus CComm_Modbus
        {
            // Write-only, so the form can use the link but never hands it back.
            set { _com_modbus = value; }
        }

        public CaliSet()
        {
            InitializeComponent();
            theColor = ColorTranslator.FromHtml("#577196");
            // The order must match the field order in ShowCfg and in the v[0]..v[9] assignments of
            // the write handler, or values land in the wrong registers.
            _boxes = new TextBox[] { TB_TEMPL, TB_TEMPH, TB_HUML, TB_HUMH, TB_BD1T, TB_BD1R, TB_BD2T, TB_BD2R, TB_BD3T, TB_BD3R };
            _labels = new Label[] { label1, label2, label3, label4, label5, label6, label7, label8, label9, label10 };
        }

        /// <summary>
        /// Paints both label-buttons in their rest colors, fills the boxes from the cached config
        /// rather than the device, and clears the placeholder message text.
        /// </summary>
        private void CaliSet_Load(object sender, EventArgs e)
        {
            LBL_READ.BackColor = theColor;
            LBL_READ.ForeColor = Color.White;

            LBL_WRITE.BackColor = theColor;
            LBL_WRITE.ForeColor = Color.White;

            ShowCfg(Form1._param.m_BDCfg);
            LBL_INFO1.Text = "";
        }

        /// <summary>
        /// Each field is in tenths. For example, 235 shows as "23.5" and -5 as "-0.5". Formatting
        /// follows the current culture, as does float.TryParse in GetValue.
        /// </summary>
        private void ShowCfg(BDCfg cfg)
        {
            _boxes[0].Text = (cfg.s16TempOutL * 0.1).ToString("F1");
            _boxes[1].Text = (cfg.s16TempOutH * 0.1).ToString("F1");
            _boxes[2].Text = (cfg.s16HumOutL * 0.1).ToString("F1");
            _boxes[3].Text = (cfg.s16HumOutH * 0.1).ToString("F1");
            _boxes[4].Text = (cfg.s16HumBD1Theory * 0.1).ToString("F1");
            _boxes[5].Text = (cfg.s16HumBD1Real * 0.1).ToString("F1");
            _boxes[6].Text = (cfg.s16HumBD2Theory * 0.1).ToString("F1");
            _boxes[7].Text = (cfg.s16HumBD2Real * 0.1).ToString("F1");
            _boxes[8].Text = (cfg.s16HumBD3Theory * 0.1).ToString("F1");
            _boxes[9].Text = (cfg.s16HumBD3Real * 0.1).ToString("F1");
        }

        // 输入框的值 (单位 0.1) 转为寄存器值
        private bool GetValue(int i, out Int16 value)
        {
            // Setting value to 0 first assigns the out parameter on every failing return. Red is
            // set up front so any error message below shows in red.
            value = 0;
            LBL_INFO1.ForeColor = Color.Red;
            if (!CArithmetic.isNumberic(_boxes[i].Text))
            {
                LBL_INFO1.Text = _labels[i].Text + "应为数字.";
                return false;
            }
            float fValue;
            if (!float.TryParse(_boxes[i].Text, out fValue))
            {
                LBL_INFO1.Text = _labels[i].Text + "格式错误.";
                return false;
            }
            // These bounds are the Int16 range divided by ten. For example, 3276.7 becomes 32767,
            // while 3276.8 would overflow the cast and is rejected here.
            if ((fValue > 3276.7) || (fValue < -3276.8))
            {
                LBL_INFO1.Text = _labels[i].Text + "范围 -3276.8 ~ 3276.7.";
                return false;
            }
            // For example, "23.46" becomes 234.6 and rounds to 235. Rounding avoids the truncation
            // a bare cast would give.
            value = (Int16)Math.Round(fValue * 10);
            return true;
        }

        /// <summary>
        /// Rest colors are restored because MouseMove inverted them while hovering. On failure, the
        /// boxes and the cached config keep their previous values.
        /// </summary>
        private void LBL_READ_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_READ.BackColor = theColor;
            LBL_READ.ForeColor = Color.White;
            LBL_INFO1.Text = "";

            BDCfg cfg;
            // The device address comes from the shared parameters, cast to byte. A return of 1
            // counts as success and any other value as failure.
            if (_com_modbus.ReadBDCfg((byte)Form1._param.m_Addr, out cfg) != 1)
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "读取标定参数失败.";
                return;
            }
            // Caching the read config lets the next opening of this form show device values
            // without another read.
            Form1._param.m_BDCfg = cfg;
            ShowCfg(cfg);
            LBL_INFO1.ForeColor = theColor;
            LBL_INFO1.Text = "读取标定参数成功.";
        }

        private void LBL_READ_MouseLeave(object sender, EventArgs e)
        {
            LBL_READ.BackColor = theColor;
            LBL_READ.ForeColor = Color.White;
        }

        /// <summary>
        /// Inverts the colors to mark hover, and MouseLeave undoes it.
        /// </summary>
        private void LBL_READ_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_READ.BackColor = Color.White;
            LBL_READ.ForeColor = theColor;
        }

        /// <summary>
        /// Every box is validated before anything is sent. The first bad box stops the write with
        /// its own message.
        /// </summary>
        private void LBL_WRITE_MouseDown(object sender, MouseEventArgs e)
        {
            LBL_WRITE.BackColor = theColor;
            LBL_WRITE.ForeColor = Color.White;
            LBL_INFO1.Text = "";

            Int16[] v = new Int16[_boxes.Length];
            for (int i = 0; i < _boxes.Length; i++)
            {
                if (!GetValue(i, out v[i]))
                {
                    return;
                }
            }
            // All ten fields are assigned so the local struct is definitely assigned before it is
            // passed on.
            BDCfg cfg;
            cfg.s16TempOutL = v[0];
            cfg.s16TempOutH = v[1];
            cfg.s16HumOutL = v[2];
            cfg.s16HumOutH = v[3];
            cfg.s16HumBD1Theory = v[4];
            cfg.s16HumBD1Real = v[5];
            cfg.s16HumBD2Theory = v[6];
            cfg.s16HumBD2Real = v[7];
            cfg.s16HumBD3Theory = v[8];
            cfg.s16HumBD3Real = v[9];

            // The cached config changes only after the device accepts the write, so a failed write
            // leaves it matching the last known device state.
            if (!_com_modbus.SeBDCfg((byte)Form1._param.m_Addr, cfg))
            {
                LBL_INFO1.ForeColor = Color.Red;
                LBL_INFO1.Text = "写入标定参数失败.";
                return;
            }
            Form1._param.m_BDCfg = cfg;
            LBL_INFO1.ForeColor = theColor;
            LBL_INFO1.Text = "写入标定参数成功.";
        }

        private void LBL_WRITE_MouseLeave(object sender, EventArgs e)
        {
            LBL_WRITE.BackColor = theColor;
            LBL_WRITE.ForeColor = Color.White;
        }

        private void LBL_WRITE_MouseMove(object sender, MouseEventArgs e)
        {
            LBL_WRITE.BackColor = Color.White;
            LBL_WRITE.ForeColor = theColor;
        }

        #region Windows 窗体设计器生成的代码

        private IContainer components;

        /// <summary>
        /// Disposes the designer component container when it exists, then the form itself.
        /// </summary>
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
            this.TB_TEMPL = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TB_TEMPH = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TB_HUML = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TB_HUMH = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TB_BD1T = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TB_BD1R = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TB_BD2T = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TB_BD2R = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.TB_BD3T = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.TB_BD3R = new System.Windows.Forms.TextBox();
            this.LBL_INFO1 = new System.Windows.Forms.Label();
            this.LBL_READ = new System.Windows.Forms.Label();
            this.LBL_WRITE = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.TB_TEMPL);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.TB_TEMPH);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.TB_HUML);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.TB_HUMH);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.TB_BD1T);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.TB_BD1R);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.TB_BD2T);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.TB_BD2R);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.TB_BD3T);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.TB_BD3R);
            this.groupBox1.Controls.Add(this.LBL_INFO1);
            this.groupBox1.Controls.Add(this.LBL_READ);
            this.groupBox1.Controls.Add(this.LBL_WRITE);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1188, 370);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标定设置";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "温度输出下限";
            // 
            // TB_TEMPL
            // 
            this.TB_TEMPL.Location = new System.Drawing.Point(228, 45);
            this.TB_TEMPL.Name = "TB_TEMPL";
            this.TB_TEMPL.Size = new System.Drawing.Size(121, 34);
            this.TB_TEMPL.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(618, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 27);
            this.label2.TabIndex = 3;
            this.label2.Text = "温度输出上限";
            // 
            // TB_TEMPH
            // 
            this.TB_TEMPH.Location = new System.Drawing.Point(788, 45);
            this.TB_TEMPH.Name = "TB_TEMPH";
            this.TB_TEMPH.Size = new System.Drawing.Size(121, 34);
            this.TB_TEMPH.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(58, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 27);
            this.label3.TabIndex = 5;
            this.label3.Text = "湿度输出下限";
            // 
            // TB_HUML
            // 
            this.TB_HUML.Location = new System.Drawing.Point(228, 97);
            this.TB_HUML.Name = "TB_HUML";
            this.TB_HUML.Size = new System.Drawing.Size(121, 34);
            this.TB_HUML.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(618, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 27);
            this.label4.TabIndex = 7;
            this.label4.Text = "湿度输出上限";
            // 
            // TB_HUMH
            // 
            this.TB_HUMH.Location = new System.Drawing.Point(788, 97);
            this.TB_HUMH.Name = "TB_HUMH";
            this.TB_HUMH.Size = new System.Drawing.Size(121, 34);
            this.TB_HUMH.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(58, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 27);
            this.label5.TabIndex = 9;
            this.label5.Text = "湿度点1理论值";
            // 
            // TB_BD1T
            // 
            this.TB_BD1T.Location = new System.Drawing.Point(228, 149);
            this.TB_BD1T.Name = "TB_BD1T";
            this.TB_BD1T.Size = new System.Drawing.Size(121, 34);
            this.TB_BD1T.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(618, 152);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(132, 27);
            this.label6.TabIndex = 11;
            this.label6.Text = "湿度点1实际值";
            // 
            // TB_BD1R
            // 
            this.TB_BD1R.Location = new System.Drawing.Point(788, 149);
            this.TB_BD1R.Name = "TB_BD1R";
            this.TB_BD1R.Size = new System.Drawing.Size(121, 34);
            this.TB_BD1R.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(58, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(132, 27);
            this.label7.TabIndex = 13;
            this.label7.Text = "湿度点2理论值";
            // 
            // TB_BD2T
            // 
            this.TB_BD2T.Location = new System.Drawing.Point(228, 201);
            this.TB_BD2T.Name = "TB_BD2T";
            this.TB_BD2T.Size = new System.Drawing.Size(121, 34);
            this.TB_BD2T.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(618, 204);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(132, 27);
            this.label8.TabIndex = 15;
            this.label8.Text = "湿度点2实际值";
            // 
            // TB_BD2R
            // 
            this.TB_BD2R.Location = new System.Drawing.Point(788, 201);
            this.TB_BD2R.Name = "TB_BD2R";
            this.TB_BD2R.Size = new System.Drawing.Size(121, 34);
            this.TB_BD2R.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(58, 256);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(132, 27);
            this.label9.TabIndex = 17;
            this.label9.Text = "湿度点3理论值";
            // 
            // TB_BD3T
            // 
            this.TB_BD3T.Location = new System.Drawing.Point(228, 253);
            this.TB_BD3T.Name = "TB_BD3T";
            this.TB_BD3T.Size = new System.Drawing.Size(121, 34);
            this.TB_BD3T.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(618, 256);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(132, 27);
            this.label10.TabIndex = 19;
            this.label10.Text = "湿度点3实际值";
            // 
            // TB_BD3R
            // 
            this.TB_BD3R.Location = new System.Drawing.Point(788, 253);
            this.TB_BD3R.Name = "TB_BD3R";
            this.TB_BD3R.Size = new System.Drawing.Size(121, 34);
            this.TB_BD3R.TabIndex = 20;
            // 
            // LBL_INFO1
            // 
            this.LBL_INFO1.AutoSize = true;
            this.LBL_INFO1.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LBL_INFO1.Location = new System.Drawing.Point(58, 319);
            this.LBL_INFO1.Name = "LBL_INFO1";
            this.LBL_INFO1.Size = new System.Drawing.Size(67, 25);
            this.LBL_INFO1.TabIndex = 21;
            this.LBL_INFO1.Text = "label11";
            // 
            // LBL_READ
            // 
            this.LBL_READ.Location = new System.Drawing.Point(833, 312);
            this.LBL_READ.Name = "LBL_READ";
            this.LBL_READ.Size = new System.Drawing.Size(110, 32);
            this.LBL_READ.TabIndex = 22;
            this.LBL_READ.Text = "读取";
            this.LBL_READ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_READ.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_READ_MouseDown);
            this.LBL_READ.MouseLeave += new System.EventHandler(this.LBL_READ_MouseLeave);
            this.LBL_READ.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_READ_MouseMove);
            // 
            // LBL_WRITE
            // 
            this.LBL_WRITE.Location = new System.Drawing.Point(997, 312);
            this.LBL_WRITE.Name = "LBL_WRITE";
            this.LBL_WRITE.Size = new System.Drawing.Size(110, 32);
            this.LBL_WRITE.TabIndex = 23;
            this.LBL_WRITE.Text = "写入";
            this.LBL_WRITE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LBL_WRITE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LBL_WRITE_MouseDown);
            this.LBL_WRITE.MouseLeave += new System.EventHandler(this.LBL_WRITE_MouseLeave);
            this.LBL_WRITE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LBL_WRITE_MouseMove);
            // 
            // CaliSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 27F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1212, 642);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "CaliSet";
            this.Text = "CaliSet";
            this.Load += new System.EventHandler(this.CaliSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TB_TEMPL;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TB_TEMPH;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TB_HUML;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TB_HUMH;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TB_BD1T;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TB_BD1R;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TB_BD2T;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TB_BD2R;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox TB_BD3T;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TB_BD3R;
        private System.Windows.Forms.Label LBL_INFO1;
        private System.Windows.Forms.Label LBL_READ;
        private System.Windows.Forms.Label LBL_WRITE;
    }
}
