using System;
using System.IO.Ports;
using Xunit;

namespace LANTALIO.Tests
{
    public class ProtocolTests
    {
        static byte[] Sent(Harness h)
        {
            byte[] frame = h.Device.LastRequest;
            byte[] body = new byte[frame.Length - 2];
            Array.Copy(frame, body, body.Length);
            return body;
        }

        /// <summary>
        /// Binds a new CComm_Modbus to the given port through its ComPort property, with no form
        /// involved.
        /// </summary>
        static CComm_Modbus Link(CComPort port)
        {
            CComm_Modbus modbus = new CComm_Modbus();
            modbus.ComPort = port;
            return modbus;
        }

        [Fact]
        public void CallsNoPageUsesSendTheirFramesAndAcceptTheReply()
        {
            using (Harness h = new Harness())
            {
                CComPort port = new CComPort();
                Assert.True(port.Open(1, 9600, Parity.None, 0));
                CComm_Modbus modbus = Link(port);

                Assert.True(modbus.SeAddr(7));
                Assert.Equal(new byte[] { 0xF8, 0x06, 0, 0, 0, 7 }, Sent(h));
                Assert.Equal(7, h.Register(0));
                Assert.True(modbus.ReadOutADData(1, 2, new byte[] { 0xAA, 0xBB }));
                Assert.Equal(new byte[] { 0xF8, 0x21, 1, 2, 0xAA, 0xBB }, Sent(h));
                Assert.True(modbus.WriteOutADData(1, 2, new byte[] { 1, 2, 3, 4 }));
                Assert.Equal(new byte[] { 0xF8, 0x22, 1, 2, 1, 2, 3, 4 }, Sent(h));
                Assert.True(modbus.WriteTestOutADData(3, 0, new byte[] { 5, 6, 7, 8 }));
                Assert.Equal(new byte[] { 0xF8, 0x23, 3, 5, 6, 7, 8 }, Sent(h));
                Assert.True(modbus.Debug(9));
                Assert.Equal(new byte[] { 0xF8, 0x24, 9 }, Sent(h));
                Assert.Equal(DeviceType.DT_TH4, modbus.GetDeviceType());
                port.Close();
            }
        }

        /// <summary>
        /// Registers 2 and 3 hold parity 1 and stop 1, while the cfg passed in leaves both at 0.
        /// Reading back 1 and 1 next to 33 and -12 shows that only the corrections were written.
        /// </summary>
        [Fact]
        public void SetTHModifyWritesOnlyTheCorrections()
        {
            using (Harness h = new Harness())
            {
                CComPort port = new CComPort();
                Assert.True(port.Open(1, 9600, Parity.None, 0));
                CComm_Modbus modbus = Link(port);
                h.SetRegisters(0x0002, 1, 1);
                ParameterCfg cfg = new ParameterCfg();
                cfg.s16TempModify = 33;
                cfg.s16HumModify = -12;

                Assert.True(modbus.SetTHModify(1, cfg));
                Assert.True(modbus.GetParameter(out cfg));
                Assert.Equal(new short[] { 1, 1, 33, -12 }, new[] { cfg.m_Parity, cfg.m_Stop, cfg.s16TempModify, cfg.s16HumModify });
                port.Close();
            }
        }

        [Fact]
        public void WithoutReplyCallsFailAndReadsFallBackToDefaults()
        {
            CComm_Modbus modbus = Link(new CComPort());
            byte[] four = { 1, 2, 3, 4 };
            Assert.False(modbus.SeAddr(7));
            Assert.False(modbus.ReadOutADData(1, 2, four));
            Assert.False(modbus.WriteOutADData(1, 2, four));
            Assert.False(modbus.WriteTestOutADData(1, 2, four));
            Assert.False(modbus.Debug(1));
            Assert.False(modbus.SetTHModify(1, new ParameterCfg()));

            short temp, hum;
            Assert.Equal(0, modbus.ReadTH(1, out temp, out hum));
            Assert.Equal(new short[] { 0, 0 }, new[] { temp, hum });
            ParameterCfg cfg;
            Assert.False(modbus.GetParameter(out cfg));
            Assert.Equal(1, cfg.s16Addr);
            BDCfg bd;
            Assert.Equal(0, modbus.ReadBDCfg(1, out bd));
            Assert.Equal(new short[] { -200, 800, 0, 1000, 0 },
                new[] { bd.s16TempOutL, bd.s16TempOutH, bd.s16HumOutL, bd.s16HumOutH, bd.s16HumBD3Real });
            Assert.Equal(DeviceType.DT_TH4, modbus.GetDeviceType());
        }

        [Fact]
        public void Crc16AndLrcGiveTheChecksums()
        {
            Assert.Equal(0x0A84, CArithmetic.CalCrc16(new byte[] { 1, 3, 0, 0, 0, 1, 0xFF }, 6));
            byte[] frame = { 0x10, 0x20, 0xC5 };
            byte lrc = CArithmetic.LRC_check(frame, 3);
            Assert.Equal(0x0B, lrc);
            Assert.Equal(0, (byte)(frame[0] + frame[1] + frame[2] + lrc));
        }

        /// <summary>
        /// A leading minus and one point with digits on both sides pass. An empty string, a lone
        /// sign, a trailing point, letters and exponent form all fail.
        /// </summary>
        [Fact]
        public void IsNumbericTakesDigitsSignAndPointOnly()
        {
            foreach (string good in new[] { "7", "-12.5" })
                Assert.True(CArithmetic.isNumberic(good));
            foreach (string bad in new[] { "", "-", "1.", "a", "1e3" })
                Assert.False(CArithmetic.isNumberic(bad));
        }

        /// <summary>
        /// s16Addr 0x0102 comes out first as 2, 1, low byte first, and the twelve bytes turn back
        /// into an equal struct. At offset 4 only 8 of the 12 bytes needed remain.
        /// </summary>
        [Fact]
        public void StructRoundTripsThroughBytes()
        {
            ParameterCfg cfg = new ParameterCfg();
            cfg.s16Addr = 0x0102;
            cfg.s16HumModify = -3;
            byte[] bytes = CArithmetic.StructToArray(cfg);
            Assert.Equal(12, bytes.Length);
            Assert.Equal(new byte[] { 2, 1 }, new[] { bytes[0], bytes[1] });

            object back = new ParameterCfg();
            CArithmetic.ArrayToStruct(bytes, ref back, 0);
            Assert.Equal(cfg, (ParameterCfg)back);

            // An array too short for the struct past the offset is an error, not a struct.
            Assert.ThrowsAny<ArgumentException>(() => CArithmetic.ArrayToStruct(bytes, ref back, 4));

            // A struct with a string field: the buffers hold pointers, and none may be taken from
            // memory that was never written.
            for (int i = 0; i < 20; i++)
            {
                // Each of the twenty rounds uses a different name, so a pointer read from stale
                // memory would give a wrong name or fail.
                Named named = new Named();
                named.Name = "TH" + i;
                object text = new Named();
                CArithmetic.ArrayToStruct(CArithmetic.StructToArray(named), ref text, 0);
                Assert.Equal(named.Name, ((Named)text).Name);
            }
        }

        struct Named
        {
            public string Name;
        }
    }
}
