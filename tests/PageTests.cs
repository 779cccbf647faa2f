using System;
using System.IO.Ports;
using System.Windows.Forms;
using Xunit;

namespace LANTALIO.Tests
{
    public class PageTests
    {
        /// <summary>
        /// The page opens with port 1 and 9600. Baud index 1 is 19200, parity index 2 is Even, and
        /// stop index 1 is stored as 1. A single save writes them all to CommParam.xml and reopens
        /// the port, and the outcome of the reopen shows in Form1's status label.
        /// </summary>
        [Fact]
        public void PortSettingsSaveWritesXmlAndReopensPort()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ComSet page = h.Open<ComSet>("LBL_CKSZ");
                Assert.Equal("1", Harness.Text(page, "TB_COM"));
                Assert.Equal("9600", Harness.Text(page, "CBB_BAUD"));

                Harness.Type(page, "TB_COM", "2");
                Harness.Select(page, "CBB_BAUD", 1);
                Harness.Select(page, "COMBOBOX_JY", 2);
                Harness.Select(page, "COMBOBOX_STOP", 1);
                Harness.Fire(page, "LBL_SAVE_MouseDown");
                CommParam saved = h.Saved();
                Assert.Equal(new object[] { 2, 19200, Parity.Even, 1 },
                    new object[] { saved.m_ComPort, saved.m_Baudrate, saved.m_Parity, saved.m_Stop });
                Assert.Equal("串口打开失败.", h.Status); // there is no COM2

                // With even parity each reopen works, the second with the same settings too: Form1
                // rereads the device after the open, so the mark in the correction register arrives.
                Harness.Type(page, "TB_COM", "1");
                // Register 0x0004 is the TH4 temperature correction. A new mark on each pass tells
                // a fresh read apart from a value left over from the pass before.
                foreach (short mark in new short[] { 11, 12 })
                {
                    h.SetRegisters(0x0004, mark);
                    Harness.Fire(page, "LBL_SAVE_MouseDown");
                    Assert.Equal("串口打开成功.", h.Status);
                    Assert.Equal(mark, Form1._param.m_ParameterCfg.s16TempModify);
                }
            }
        }

        /// <summary>
        /// Neither text nor 0 is a valid port number. Each save shows a message naming the port
        /// number and writes nothing. Baud index 4 is picked before each save, and the file still
        /// holds the 9600 written at startup, which proves nothing was saved.
        /// </summary>
        [Fact]
        public void PortSettingsRefuseBadPortNumber()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ComSet page = h.Open<ComSet>("LBL_CKSZ");
                foreach (string bad in new[] { "abc", "0" })
                {
                    Harness.Type(page, "TB_COM", bad);
                    Harness.Select(page, "CBB_BAUD", 4);
                    Harness.Fire(page, "LBL_SAVE_MouseDown");
                    Assert.Contains("端口号", Harness.Text(page, "LBL_INFO1"));
                    Assert.Equal(9600, h.Saved().m_Baudrate);
                }
            }
        }

        [Fact]
        public void LoggingAddsARowPerReadingAndStops()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                DataCom page = h.Open<DataCom>("LBL_SJTX");
                DataGridView grid = Harness.Get<DataGridView>(page, "dataGridView1");
                Assert.Equal("5", Harness.Text(page, "TB_INTVL"));

                Harness.Type(page, "TB_INTVL", "1");
                Assert.Equal(1, h.Saved().m_Intvl);
                Harness.Fire(page, "LBL_START_MouseDown");
                Assert.Equal(1, Form1.m_InCom);
                // Rows.Count is one more than the number of readings, since a grid with no
                // readings already counts 1 (see LoggingWithoutDeviceAddsNoRow). A count of 2
                // therefore means the first reading has arrived.
                Assert.True(Harness.Pump(() => grid.Rows.Count == 2));
                h.Device.SetReadings(30, 40.5);
                Assert.True(Harness.Pump(() => grid.Rows.Count == 3));
                Harness.Fire(page, "LBL_STOP_MouseDown");
                Assert.Equal(0, Form1.m_InCom);

                // Column 0 numbers the readings from 1, and columns 2 and 3 hold temperature and
                // humidity as one-decimal text. Column 4 holds a time text that DateTime.Parse
                // accepts, and column 1 is checked only on the first row.
                Assert.Equal(new object[] { 1, 1, "25.3", "60.1" }, new[] { grid[0, 0].Value, grid[1, 0].Value,
                    grid[2, 0].Value, grid[3, 0].Value });
                Assert.Equal(new object[] { 2, "30.0", "40.5" }, new[] { grid[0, 1].Value, grid[2, 1].Value,
                    grid[3, 1].Value });
                Assert.True((DateTime.Now - DateTime.Parse((string)grid[4, 1].Value)).TotalSeconds < 10);
                // Pumping for 1.5 s covers more than one interval, so any row added after stop
                // would show up in the count.
                Harness.Pump(() => false, 1500);
                Assert.Equal(3, grid.Rows.Count);
            }
        }

        /// <summary>
        /// With nothing linked as COM1 the read fails with a message. No row is added, so the count
        /// stays at the 1 that an empty grid has.
        /// </summary>
        [Fact]
        public void LoggingWithoutDeviceAddsNoRow()
        {
            using (Harness h = new Harness(device: false))
            {
                h.Show();
                DataCom page = h.Open<DataCom>("LBL_SJTX");
                Harness.Type(page, "TB_INTVL", "1");
                Harness.Fire(page, "LBL_START_MouseDown");
                Assert.True(Harness.Pump(() => Harness.Text(page, "LBL_INFO1") == "读取数据失败."));
                Assert.Equal(1, Harness.Get<DataGridView>(page, "dataGridView1").Rows.Count);
            }
        }

        /// <summary>
        /// Typing 0 or text shows the matching message. The interval then stays at the 5 the
        /// program saved at startup.
        /// </summary>
        [Fact]
        public void LoggingIntervalRefusesZeroAndText()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                DataCom page = h.Open<DataCom>("LBL_SJTX");
                Harness.Type(page, "TB_INTVL", "0");
                Assert.Equal("间隔应不小于 1 秒.", Harness.Text(page, "LBL_INFO1"));
                Harness.Type(page, "TB_INTVL", "abc");
                Assert.Equal("间隔应为数字.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(5, h.Saved().m_Intvl);
            }
        }

        /// <summary>
        /// The registers are set after the page opens, so the values shown can only come from the
        /// read fired next. For a TH4 the register values are the combo indices: 1 shows 19200, 2
        /// shows even parity and 1 shows two stop bits. The corrections are in tenths, so 15 shows
        /// 1.5 and -8 shows -0.8.
        /// </summary>
        [Fact]
        public void ParametersReadFromTH4Registers()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ParameterSet page = h.Open<ParameterSet>("LBL_GNSZ");
                h.SetRegisters(0x0000, 7, 1, 2, 1, 15, -8);
                Harness.Fire(page, "LBL_MODIFYREAD_MouseDown");

                Assert.Equal(new[] { "7", "19200", "偶校验", "2位", "1.5", "-0.8" }, new[] { Harness.Text(page, "TB_ADDR"),
                    Harness.Text(page, "CBB_BAUD"), Harness.Text(page, "COMBOBOX_JY"), Harness.Text(page, "COMBOBOX_STOP"),
                    Harness.Text(page, "TB_TEMP"), Harness.Text(page, "TB_HUM") });
            }
        }

        [Fact]
        public void ParametersWriteToTH4RegistersAndSavePortSettings()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ParameterSet page = h.Open<ParameterSet>("LBL_GNSZ");
                Harness.Type(page, "TB_ADDR", "5");
                Harness.Select(page, "CBB_BAUD", 1);
                Harness.Select(page, "COMBOBOX_JY", 2);
                Harness.Select(page, "COMBOBOX_STOP", 1);
                Harness.Type(page, "TB_TEMP", "1.5");
                Harness.Type(page, "TB_HUM", "-2");
                Harness.Fire(page, "LBL_MODIFYSET_MouseDown");

                Assert.Equal("设置参数成功.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(new short[] { 5, 1, 2, 1, 15, -20 }, new[] { h.Register(0), h.Register(1), h.Register(2),
                    h.Register(3), h.Register(4), h.Register(5) });
                CommParam saved = h.Saved();
                Assert.Equal(new object[] { 5, 19200, Parity.Even, 1 },
                    new object[] { saved.m_Addr, saved.m_Baudrate, saved.m_Parity, saved.m_Stop });
                Assert.Equal("串口打开成功.", h.Status);
            }
        }

        [Fact]
        public void ParametersReadAndWriteTH5Registers()
        {
            using (Harness h = new Harness(model: "TH5"))
            {
                h.Show();
                ParameterSet page = h.Open<ParameterSet>("LBL_GNSZ");
                h.SetRegisters(0x0140, 9, 3, 1, 0);
                h.SetRegisters(0x0100, 12, -4);
                Harness.Fire(page, "LBL_MODIFYREAD_MouseDown");
                Assert.Equal(new[] { "9", "57600", "奇校验", "1位", "1.2", "-0.4" }, new[] { Harness.Text(page, "TB_ADDR"),
                    Harness.Text(page, "CBB_BAUD"), Harness.Text(page, "COMBOBOX_JY"), Harness.Text(page, "COMBOBOX_STOP"),
                    Harness.Text(page, "TB_TEMP"), Harness.Text(page, "TB_HUM") });

                // Only the address and temperature boxes change. The write must still put back the
                // values read for the rest (3, 1, 0 and -4), and -3 is stored as -30.
                Harness.Type(page, "TB_ADDR", "3");
                Harness.Type(page, "TB_TEMP", "-3");
                Harness.Fire(page, "LBL_MODIFYSET_MouseDown");
                Assert.Equal("设置参数成功.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(new short[] { 3, 3, 1, 0, -30, -4 }, new[] { h.Register(0x140), h.Register(0x141),
                    h.Register(0x142), h.Register(0x143), h.Register(0x100), h.Register(0x101) });
                Assert.Equal(1, h.Register(0)); // the TH4 map is left alone
            }
        }

        [Fact]
        public void ParametersRefuseBadAddress()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ParameterSet page = h.Open<ParameterSet>("LBL_GNSZ");
                Harness.Type(page, "TB_ADDR", "300");
                Assert.Equal("地址范围 1 ~ 247.", Harness.Text(page, "LBL_INFO1"));
                Harness.Type(page, "TB_ADDR", "abc");
                Assert.Equal("地址应为数字.", Harness.Text(page, "LBL_INFO1"));
                Harness.Fire(page, "LBL_MODIFYSET_MouseDown");
                Assert.Equal(1, h.Register(0));
            }
        }

        [Fact]
        public void SmartResetRestoresDeviceDefaults()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                ParameterSet page = h.Open<ParameterSet>("LBL_GNSZ");
                h.SetRegisters(0x0000, 5, 3, 2, 1, 15, -8);
                Harness.Fire(page, "LBL_RESET_MouseDown");

                Assert.Equal("设置成功！", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(new short[] { 1, 0, 0, 0, 0, 0 }, new[] { h.Register(0), h.Register(1), h.Register(2),
                    h.Register(3), h.Register(4), h.Register(5) });
                Assert.Equal(9600, h.Saved().m_Baudrate);
                Assert.Equal("串口打开成功.", h.Status);
            }
        }

        [Fact]
        public void CalibrationShowsReadsAndWritesRegisters()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                CaliSet page = h.Open<CaliSet>("LBL_BDSZ");
                Assert.Equal("-20.0", Harness.Text(page, "TB_TEMPL"));

                h.SetRegisters(0x0100, -100, 900, 50, 950, 100, 110, 500, 490, 900, 910);
                Harness.Fire(page, "LBL_READ_MouseDown");
                Assert.Equal("读取标定参数成功.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(new[] { "-10.0", "90.0", "5.0", "95.0", "10.0", "11.0", "50.0", "49.0", "90.0", "91.0" },
                    Array.ConvertAll(new[] { "TB_TEMPL", "TB_TEMPH", "TB_HUML", "TB_HUMH", "TB_BD1T", "TB_BD1R",
                        "TB_BD2T", "TB_BD2R", "TB_BD3T", "TB_BD3R" }, n => Harness.Text(page, n)));
                Assert.Equal(490, Form1._param.m_BDCfg.s16HumBD2Real);

                // Only two boxes change: -40 goes to 0x0100 as -400, and 92.3 goes to the tenth
                // register, 0x0109, as 923. Register 0x0101 keeps the 900 read before.
                Harness.Type(page, "TB_TEMPL", "-40");
                Harness.Type(page, "TB_BD3R", "92.3");
                Harness.Fire(page, "LBL_WRITE_MouseDown");
                Assert.Equal("写入标定参数成功.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(-400, h.Register(0x100));
                Assert.Equal(923, h.Register(0x109));
                Assert.Equal(900, h.Register(0x101));
                Assert.Equal(923, Form1._param.m_BDCfg.s16HumBD3Real);
            }
        }

        /// <summary>
        /// A single non-numeric box stops the whole write. Although -40 was typed into the first
        /// box, 0x0100 keeps -200, so all boxes are checked before any register is sent. The
        /// message names the box that failed.
        /// </summary>
        [Fact]
        public void CalibrationRefusesNonNumericBox()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                CaliSet page = h.Open<CaliSet>("LBL_BDSZ");
                Harness.Type(page, "TB_TEMPL", "-40");
                Harness.Type(page, "TB_BD1T", "abc");
                Harness.Fire(page, "LBL_WRITE_MouseDown");
                Assert.Equal("湿度点1理论值应为数字.", Harness.Text(page, "LBL_INFO1"));
                Assert.Equal(-200, h.Register(0x100));
            }
        }

        /// <summary>
        /// This page needs no device. 1.5 as a float is 0x3FC00000 in IEEE 754 and is shown low
        /// byte first as 00 00 C0 3F. 258 is 0x0102 and is shown as 02 01.
        /// </summary>
        [Fact]
        public void ConversionShowsBytesInCallOrder()
        {
            using (Harness h = new Harness(device: false))
            {
                h.Show();
                Turn2Data page = h.Open<Turn2Data>("LBL_TURN");
                Harness.Type(page, "TB_DATA", "1.5");
                Harness.Fire(page, "LBL_FLOAT_MouseDown");
                Assert.Equal("00 00 C0 3F", Harness.Text(page, "LBL_RESULT"));
                Harness.Type(page, "TB_DATA", "258");
                Harness.Fire(page, "LBL_INT_MouseDown");
                Assert.Equal("02 01", Harness.Text(page, "LBL_RESULT"));
            }
        }

        /// <summary>
        /// Text is not a number, and 40000 is above 32767, the Int16 maximum, even though it fits
        /// in 16 unsigned bits. For both inputs the result stays empty and the message label turns
        /// red.
        /// </summary>
        [Fact]
        public void ConversionRefusesTextAndOutOfRangeInteger()
        {
            using (Harness h = new Harness(device: false))
            {
                h.Show();
                Turn2Data page = h.Open<Turn2Data>("LBL_TURN");
                foreach (string bad in new[] { "abc", "40000" })
                {
                    Harness.Type(page, "TB_DATA", bad);
                    Harness.Fire(page, "LBL_INT_MouseDown");
                    Assert.Equal("", Harness.Text(page, "LBL_RESULT"));
                    Assert.Equal(System.Drawing.Color.Red, Harness.Get<Label>(page, "LBL_INFO1").ForeColor);
                }
            }
        }
    }
}
