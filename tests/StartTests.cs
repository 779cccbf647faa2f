using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Xunit;

namespace LANTALIO.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The saved file keeps the default -200 for TempOutL, while _param takes the device's
        /// -100. Every other value set in the registers lands in _param unchanged.
        /// </summary>
        [Fact]
        public void StartOpensPortReadsDeviceSavesDefaultsAndCloseClosesPort()
        {
            using (Harness h = new Harness())
            {
                h.SetRegisters(0x0000, 300, 2, 1, 1, 15, -8);
                h.SetRegisters(0x0100, -100, 900, 50, 950, 100, 110, 500, 490, 900, 910);
                Form1 form = h.Show();

                Assert.Equal("串口打开成功.", h.Status);
                Assert.NotNull(form.Icon);
                CommParam saved = h.Saved();
                Assert.Equal(1, saved.m_ComPort);
                Assert.Equal(9600, saved.m_Baudrate);
                Assert.Equal(Parity.None, saved.m_Parity);
                Assert.Equal(5, saved.m_Intvl);
                Assert.Equal(-200, saved.m_BDCfg.s16TempOutL);

                ParameterCfg cfg = Form1._param.m_ParameterCfg;
                Assert.Equal(1, cfg.s16Addr); // 300 is out of range
                Assert.Equal(new short[] { 2, 1, 1, 15, -8 },
                    new[] { cfg.s16Baud, cfg.m_Parity, cfg.m_Stop, cfg.s16TempModify, cfg.s16HumModify });
                BDCfg bd = Form1._param.m_BDCfg;
                Assert.Equal(new short[] { -100, 900, 50, 950, 100, 110, 500, 490, 900, 910 },
                    new[] { bd.s16TempOutL, bd.s16TempOutH, bd.s16HumOutL, bd.s16HumOutH, bd.s16HumBD1Theory,
                        bd.s16HumBD1Real, bd.s16HumBD2Theory, bd.s16HumBD2Real, bd.s16HumBD3Theory, bd.s16HumBD3Real });
                Assert.IsType<Real>(Harness.Get<Panel>(form, "Panel_GN").Controls[0]);

                // Closing the form must close the port it opened, read here from Form1's private
                // _comPort field.
                CComPort port = Harness.Get<CComPort>(form, "_comPort");
                Assert.True(port.IsOpen);
                form.Close();
                Assert.False(port.IsOpen);
            }
        }

        /// <summary>
        /// The file gives only port, baud, parity and interval. Baud and interval take effect even
        /// though the port fails to open.
        /// </summary>
        [Fact]
        public void StartReadsSavedSettings()
        {
            using (Harness h = new Harness())
            {
                File.WriteAllText("CommParam.xml", "<CommParam><m_ComPort>2</m_ComPort><m_Baudrate>19200</m_Baudrate>"
                    + "<m_Parity>Even</m_Parity><m_Intvl>7</m_Intvl></CommParam>");
                h.Show();

                Assert.Equal("串口打开失败.", h.Status); // there is no COM2
                Assert.Equal(19200, Form1._param.m_Baudrate);
                Assert.Equal(7, Form1._param.m_Intvl);
            }
        }

        [Fact]
        public void LivePageShowsReadingsFollowsChangesAndStopsWhenLeft()
        {
            using (Harness h = new Harness())
            {
                h.Show();
                Real real = (Real)Harness.Get<Panel>(h.Form, "Panel_GN").Controls[0];

                Assert.True(Harness.Pump(() => Harness.Text(real, "LBL_TEMP") == "25.3 ℃"));
                Assert.Equal("60.1 %RH", Harness.Text(real, "LBL_HUM"));
                h.Device.SetReadings(-5.5, 70);
                Assert.True(Harness.Pump(() => Harness.Text(real, "LBL_TEMP") == "-5.5 ℃"));
                Assert.Equal("70.0 %RH", Harness.Text(real, "LBL_HUM"));

                h.Open<Turn2Data>("LBL_TURN");
                Assert.False(Harness.Get<Timer>(real, "timer1").Enabled);
            }
        }

        /// <summary>
        /// With nothing linked as COM1 the start fails, and the live page shows its read-failure
        /// message and -- in place of a temperature.
        /// </summary>
        [Fact]
        public void WithoutDeviceStartSaysPortFailedAndLivePageSaysReadFailed()
        {
            using (Harness h = new Harness(device: false))
            {
                h.Show();
                Assert.Equal("串口打开失败.", h.Status);
                Real real = (Real)Harness.Get<Panel>(h.Form, "Panel_GN").Controls[0];
                Assert.True(Harness.Pump(() => Harness.Text(real, "LBL_INFO1") == "读取数据失败."));
                Assert.Equal("-- ℃", Harness.Text(real, "LBL_TEMP"));
            }
        }
    }
}
