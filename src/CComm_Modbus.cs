/*
 * Talks to a sensor over the shared CComPort with Modbus RTU style frames. Each request method
 * builds a frame of 0xF8 and a function code, appends the CRC low byte first, writes it, sets the
 * read timeout and reads one reply. A reply passes only if it reaches a minimum length, its CRC
 * matches, and its first two bytes echo the request. Register values travel high byte first and
 * are rebuilt with BitConverter on a little-endian host. ReadVersion drives GetDeviceType and
 * IsTH5Device, and the _TH5 methods use the 0x0100 and 0x0140 register blocks.
 */
using System;
namespace LANTALIO
{
    public class CComm_Modbus
    {

        private byte[] m_rsp = new byte[0];

        /// <summary>
        /// Must be set before any request method runs; every request goes through it, and each
        /// method leaves its own ReadTimeout on it.
        /// </summary>
        CComPort _comPort;
        public CComPort ComPort
        {
            get { return _comPort; }
            set { _comPort = value; }
        }

        #region 读BD配置参数
        /// <summary>
        /// Reads 10 registers from 0x0100 with function 0x03; a full reply is 3 header bytes, 20
        /// data bytes and 2 CRC bytes, 25 in all. Returns 1 with every bdCfg field decoded, or 0
        /// with the defaults when the reply is short or fails a check. A 5-byte reply whose bytes 1
        /// and 2 are 0x80 and 0x00 returns 0xFF before any CRC check.
        /// </summary>
        public byte ReadBDCfg(byte addr, out BDCfg bdCfg)
        {
            byte[] data1 = new byte[8];

            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x01;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x0A;

            // The CRC covers the first six bytes and fills the last two, low byte first as Modbus
            // RTU sends it.
            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);

            // The timeout is set after Write, which has already paused 200 ms, but before Read,
            // the only call it affects here; it stays on the port for later calls.
            _comPort.ReadTimeout = 1000;

            byte[] buff = _comPort.Read();

            //读配置信息异常时填入默认值
            if (buff.Length < 25)
            {
                
                // Default temperature output range is -200 to 800, humidity range is 0 to 1000,
                // and all calibration points are 0.
                bdCfg.s16TempOutL = -200;
                bdCfg.s16TempOutH = 800;

                bdCfg.s16HumOutL = 0;
                bdCfg.s16HumOutH = 1000;

                bdCfg.s16HumBD1Theory = 0;
                bdCfg.s16HumBD1Real = 0;
                bdCfg.s16HumBD2Theory = 0;
                bdCfg.s16HumBD2Real = 0;
                bdCfg.s16HumBD3Theory = 0;
                bdCfg.s16HumBD3Real = 0;

                if(buff.Length == 5 && buff[1] == 0x80 && buff[2] == 0x00)
                {
                    return 0xFF; //启用旧协议
                }

                return 0;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            // The received CRC is rebuilt with the final byte as the high byte, matching how
            // requests append theirs.
            uint readCrc = (ushort)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            //数据校验有误，表示通讯有问题
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                bdCfg.s16TempOutL = -200;
                bdCfg.s16TempOutH = 800;

                bdCfg.s16HumOutL = 0;
                bdCfg.s16HumOutH = 1000;

                bdCfg.s16HumBD1Theory = 0;
                bdCfg.s16HumBD1Real = 0;
                bdCfg.s16HumBD2Theory = 0;
                bdCfg.s16HumBD2Real = 0;
                bdCfg.s16HumBD3Theory = 0;
                bdCfg.s16HumBD3Real = 0;
                return 0;
            }

            // Each register arrives high byte first; placing that byte at index 1 lets
            // BitConverter read it correctly on a little-endian host. Example: 0xFF 0x38 becomes
            // {0x38, 0xFF}, read as 0xFF38 = -200, the same as the default lower temperature
            // bound.
            byte[] datbyts = new byte[2];

            datbyts[1] = buff[3];
            datbyts[0] = buff[4];
            bdCfg.s16TempOutL = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[5];
            datbyts[0] = buff[6];
            bdCfg.s16TempOutH = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[7];
            datbyts[0] = buff[8];
            bdCfg.s16HumOutL = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[9];
            datbyts[0] = buff[10];
            bdCfg.s16HumOutH = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[11];
            datbyts[0] = buff[12];
            bdCfg.s16HumBD1Theory = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[13];
            datbyts[0] = buff[14];
            bdCfg.s16HumBD1Real = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[15];
            datbyts[0] = buff[16];
            bdCfg.s16HumBD2Theory = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[17];
            datbyts[0] = buff[18];
            bdCfg.s16HumBD2Real = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[19];
            datbyts[0] = buff[20];
            bdCfg.s16HumBD3Theory = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[21];
            datbyts[0] = buff[22];
            bdCfg.s16HumBD3Real = BitConverter.ToInt16(datbyts, 0);

            return 01;
        }
        #endregion

        /// <summary>
        /// Reads 2 registers from 0x0020, temperature then humidity, as signed 16-bit values; a
        /// full reply is 3 + 4 + 2 = 9 bytes. Return codes follow ReadBDCfg: 1 on success, 0 with
        /// both outputs zero on failure, and 0xFF for the 5-byte reply with 0x80 and 0x00.
        /// </summary>
        public byte ReadTH(byte addr, out Int16 Temp, out Int16 Hum)
        {
            byte[] data1 = new byte[8];

            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x00;
            data1[3] = 0x20;
            data1[4] = 0x00;
            data1[5] = 0x02;


            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));
            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);
            _comPort.ReadTimeout = 500;
            byte[] buff = _comPort.Read();

            if (buff.Length < 9)
            {
                Temp = new Int16();
                Hum = new Int16();

                if (buff.Length == 5 && buff[1] == 0x80 && buff[2] == 0x00)
                {
                    return 0xFF; //启用旧协议
                }
                return 0;
            }
            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (ushort)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            //数据校验有误，表示通讯有问题
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                Temp = new Int16();
                Hum = new Int16();

                return 0;
            }

            byte[] datbyts = new byte[2];
            datbyts[1] = buff[3];
            datbyts[0] = buff[4];
            Temp = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[5];
            datbyts[0] = buff[6];
            Hum = BitConverter.ToInt16(datbyts, 0);

            return 01;
        }

        /// <summary>
        /// Writes the temperature and humidity corrections to the two registers at 0x0004 with
        /// function 0x10. The 13-byte frame is 7 header bytes, 4 data bytes and the CRC.
        /// </summary>
        public bool SetTHModify(byte addr, ParameterCfg paramterCfg)
        {
            byte[] data1 = new byte[13];

            data1[0] = 0xF8;
            data1[1] = 0x10;
            data1[2] = 0x00;
            data1[3] = 0x04;
            data1[4] = 0x00;
            data1[5] = 0x02;
            data1[6] = 0x04;

            byte[] datbyts;

            // GetBytes uses the host byte order; on a little-endian host index 1 is the high byte,
            // so each value goes out high byte first. Example: -5 is 0xFFFB and is sent as 0xFF
            // 0xFB.
            datbyts = BitConverter.GetBytes(paramterCfg.s16TempModify);
            data1[7] = datbyts[1];
            data1[8] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16HumModify);
            data1[9] = datbyts[1];
            data1[10] = datbyts[0];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);

            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            // 8 bytes is the length of a standard write reply: address, function, start register,
            // register count and CRC. Only the first two bytes and the CRC are compared.
            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 单独修改地址
        /// </summary>
        /// <param name="newaddr"></param>
        /// <returns></returns>
        public bool SeAddr(byte newaddr)
        {
            byte[] data1 = new byte[8];

            // Function 0x06 writes the single register 0x0000, with newaddr as the low byte and 0
            // as the high byte. That register is the first one SetParameter writes and the one
            // GetParameter reads back as s16Addr.
            data1[0] = 0xF8;
            data1[1] = 0x06;
            data1[2] = 0x00;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = newaddr;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);

            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        public bool SetParameter(ParameterCfg paramterCfg)
        {
            // Writes 6 registers from 0x0000 with function 0x10: address, baud, parity, stop bits,
            // temperature correction and humidity correction, 12 data bytes. The frame is 7 header
            // bytes, 12 data bytes and the CRC, 21 in all; GetParameter reads the same block back
            // in the same order.
            byte[] data1 = new byte[21];

            data1[0] = 0xF8;
            data1[1] = 0x10;
            data1[2] = 0x00;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x06;
            data1[6] = 0x0C;
            byte[] datbyts;

            datbyts = BitConverter.GetBytes(paramterCfg.s16Addr);
            data1[7] = datbyts[1];
            data1[8] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16Baud);
            data1[9] = datbyts[1];
            data1[10] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.m_Parity);
            data1[11] = datbyts[1];
            data1[12] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.m_Stop);
            data1[13] = datbyts[1];
            data1[14] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16TempModify);
            data1[15] = datbyts[1];
            data1[16] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16HumModify);
            data1[17] = datbyts[1];
            data1[18] = datbyts[0];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            // Together with the 200 ms pause inside Write, this makes the call wait at least 500
            // ms before its Read starts.
            System.Threading.Thread.Sleep(300);

            _comPort.Write(data1);


            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        //读取参数

        public bool GetParameter(out ParameterCfg paramterCfg)
        {
            // Reads the 6 registers from 0x0000 that SetParameter writes; a full reply is 3 + 12 +
            // 2 = 17 bytes. On a short or failing reply every field gets a default, address 1 and
            // the rest 0, and the method returns false.
            byte[] data1 = new byte[8];

            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x00;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x06;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);
            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();
            if (buff.Length < 17)
            {
                paramterCfg.s16Addr = 1;
                paramterCfg.s16Baud = 0;
                paramterCfg.m_Parity = 0;
                paramterCfg.m_Stop = 0;
                paramterCfg.s16TempModify = 0;
                paramterCfg.s16HumModify = 0;
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                paramterCfg.s16Addr = 1;
                paramterCfg.s16Baud = 0;
                paramterCfg.m_Parity = 0;
                paramterCfg.m_Stop = 0;
                paramterCfg.s16TempModify = 0;
                paramterCfg.s16HumModify = 0;
                return false;
            }

            byte[] datbyts = new byte[2];

            datbyts[1] = buff[3];
            datbyts[0] = buff[4];
            paramterCfg.s16Addr = BitConverter.ToInt16(datbyts, 0);


            datbyts[1] = buff[5];
            datbyts[0] = buff[6];
            paramterCfg.s16Baud = BitConverter.ToInt16(datbyts, 0);


            datbyts[1] = buff[7];
            datbyts[0] = buff[8];
            paramterCfg.m_Parity = BitConverter.ToInt16(datbyts, 0);


            datbyts[1] = buff[9];
            datbyts[0] = buff[10];
            paramterCfg.m_Stop = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[11];
            datbyts[0] = buff[12];
            paramterCfg.s16TempModify = BitConverter.ToInt16(datbyts, 0);


            datbyts[1] = buff[13];
            datbyts[0] = buff[14];
            paramterCfg.s16HumModify = BitConverter.ToInt16(datbyts, 0);

            return true;
        }

        //配置BD参数
        public bool SeBDCfg(byte addr, BDCfg bdCfg)
        {
            // Writes 10 registers from 0x0100 with 20 data bytes (0x14), in the same block and
            // field order that ReadBDCfg decodes; the frame is 7 + 20 + 2 = 29 bytes.
            byte[] data1 = new byte[29];
            data1[0] = 0xF8;
            data1[1] = 0x10;
            data1[2] = 0x01;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x0A;
            data1[6] = 0x14;

            byte[] datbyts;

            datbyts = BitConverter.GetBytes(bdCfg.s16TempOutL);
            data1[7] = datbyts[1];
            data1[8] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16TempOutH);
            data1[9] = datbyts[1];
            data1[10] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumOutL);
            data1[11] = datbyts[1];
            data1[12] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumOutH);
            data1[13] = datbyts[1];
            data1[14] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD1Theory);
            data1[15] = datbyts[1];
            data1[16] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD1Real);
            data1[17] = datbyts[1];
            data1[18] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD2Theory);
            data1[19] = datbyts[1];
            data1[20] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD2Real);
            data1[21] = datbyts[1];
            data1[22] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD3Theory);
            data1[23] = datbyts[1];
            data1[24] = datbyts[0];

            datbyts = BitConverter.GetBytes(bdCfg.s16HumBD3Real);
            data1[25] = datbyts[1];
            data1[26] = datbyts[0];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);
            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends function 0x21 with the channel, the point index, two bytes from data and the CRC:
        /// 8 bytes taken from a 16-byte buffer. nChnl and pos are cut to their low byte, and data
        /// must hold at least 2 bytes. The result is only whether a reply of at least 4 bytes
        /// passed the checks; the reply's bytes are not copied out.
        /// </summary>
        public bool ReadOutADData(int nChnl, int pos, byte[] data)
        {
            byte[] data1 = new byte[16];
            int len = 0;
            data1[0] = 0xF8;
            data1[1] = 0x21;
            data1[2] = (byte)nChnl;
            data1[3] = (byte)pos;  //选择调整的点

            data1[4] = data[0];
            data1[5] = data[1];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, 6);

            data1[6] = (byte)iCRC;
            data1[7] = (byte)(iCRC / 256);
            len = 8;

            _comPort.Write(data1, len);
            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 4)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            // A 5-byte Modbus exception reply passes the 4-byte length check but fails here,
            // because its function byte has the high bit set.
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }
        //0x22
        public bool WriteOutADData(int nChnl, int pos, byte[] data)
        {
            // Function 0x22 carries the channel, the point, four bytes from data and the CRC: 10
            // bytes sent from a 32-byte buffer. data must hold at least 4 bytes, and the reply is
            // checked as in ReadOutADData.
            byte[] data1 = new byte[32];
            int len = 0;
            data1[0] = 0xF8;
            data1[1] = 0x22;
            data1[2] = (byte)nChnl;
            data1[3] = (byte)pos;  //选择调整的点

            data1[4] = data[0];
            data1[5] = data[1];
            data1[6] = data[2];
            data1[7] = data[3];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, 8);

            data1[8] = (byte)iCRC;
            data1[9] = (byte)(iCRC / 256);
            len = 10;

            _comPort.Write(data1, len);
            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 4)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            UInt16 readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;

        }
        //0x23
        public bool WriteTestOutADData(int nChnl, int pos, byte[] data)
        {
            // Function 0x23 carries the channel at byte 2 and data[0..3] at bytes 3 to 6, so the
            // frame is 9 bytes. Its 1500 ms timeout is the longest in this class.
            byte[] data1 = new byte[32];
            int len = 0;
            data1[0] = 0xF8;
            data1[1] = 0x23;
            data1[2] = (byte)nChnl;

            Array.Copy(data, 0, data1, 3, 4);

            UInt16 iCRC = CArithmetic.CalCrc16(data1, 7);

            data1[7] = (byte)iCRC;
            data1[8] = (byte)(iCRC / 256);
            len = 9;

            _comPort.Write(data1, len);
            _comPort.ReadTimeout = 1500;
            byte[] buff = _comPort.Read();

            if (buff.Length < 4)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            UInt16 readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }


        //初始化判断
        public bool Debug(byte type)
        {
            // Function 0x24 with a single type byte forms a 5-byte frame, and the reply must be at
            // least 5 bytes.
            byte[] data1 = new byte[32];
            int len = 0;
            data1[0] = 0xF8;
            data1[1] = 0x24;
            data1[2] = type;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, 3);

            data1[3] = (byte)iCRC;
            data1[4] = (byte)(iCRC / 256);
            len = 5;

            _comPort.Write(data1, len);
            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 5)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            UInt16 readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        #region 读取版本号
        /// <summary>
        /// Reads 6 registers from 0x1000 and returns their 12 bytes as an ASCII string. Returns
        /// null when the reply is shorter than 9 bytes, fails the CRC, has the wrong address or
        /// function, or does not report exactly 12 data bytes.
        /// </summary>
        public string ReadVersion()
        {
            byte[] data1 = new byte[8];

            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x10;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x06;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, data1.Length - 2);
            // Uses the same low-byte-first CRC as the other requests, written with shifts and
            // masks.
            data1[6] = (byte)(iCRC & 0xff);
            data1[7] = (byte)((iCRC >> 8) & 0xff);

            _comPort.Write(data1);
            _comPort.ReadTimeout = 1000;

            byte[] buff = _comPort.Read();
            // Read returns an empty array rather than null when nothing arrives, so the length
            // test is what catches a missing reply.
            if (buff == null || buff.Length < 9)
                return null;

            // 校验
            iCRC = CArithmetic.CalCrc16(buff, buff.Length - 2);
            UInt16 readCrc = (UInt16)((buff[buff.Length - 1] << 8) | buff[buff.Length - 2]);
            if (iCRC != readCrc)
                return null;

            // 返回功能码检查
            if (buff[0] != data1[0] || buff[1] != 0x03)
                return null;

            byte byteCount = buff[2];
            if (byteCount != 12) // 6 个寄存器 * 2 字节 = 12
                return null;

            // 提取数据区并使用 ASCII 编码解析字符串（高字节在前，ASCII 编码）
            byte[] strBytes = new byte[byteCount];
            Buffer.BlockCopy(buff, 3, strBytes, 0, byteCount);

            string result = System.Text.Encoding.ASCII.GetString(strBytes);
            // Trim removes NUL characters from both ends, so padding around a version shorter than
            // 12 characters is dropped; bytes outside ASCII decode as '?'.
            return result.Trim('\0'); // 去除字符串末尾的空字符
        }
        #endregion

        #region 识别设备型号

        /// <summary>
        /// 识别设备型号
        /// </summary>
        public DeviceType GetDeviceType()
        {
            // 读版本号识别型号
            string version = ReadVersion();
            // One ReadVersion round trip decides the type. The tests are case-sensitive substring
            // checks, and "TH4" is tested first. No reply, an empty version, or a string with
            // neither marker falls back to DT_TH4. Example: a version containing "HTM5" but not
            // "TH4" gives DT_TH5.
            if (string.IsNullOrEmpty(version))
            {
                return DeviceType.DT_TH4; // 默认 THP4
            }

            // 检查型号标识
            if (version.Contains("TH4"))
            {
                return DeviceType.DT_TH4; // THP4
            }
            else if (version.Contains("TH5") || version.Contains("HTM5"))
            {
                return DeviceType.DT_TH5; // THP5
            }

            return DeviceType.DT_TH4; // 默认 THP4
        }

        /// <summary>
        /// 检查是否是 THP5 设备
        /// </summary>
        public bool IsTH5Device()
        {
            // Makes its own ReadVersion round trip, separate from GetDeviceType, and returns true
            // only when the version contains "TH5" or "HTM5"; no reply gives false.
            string version = ReadVersion();
            if (string.IsNullOrEmpty(version))
                return false;

            return version.Contains("TH5") || version.Contains("HTM5");
        }

        #endregion

        #region THP5 通讯参数读写

        /// <summary>
        /// 读取通讯参数 (THP5)
        /// 功能码: 0x03
        /// 地址: 0x0140
        /// 长度: 4 个寄存器
        /// </summary>
        public bool GetComnCfg_TH5(out ParameterCfg paramterCfg)
        {
            byte[] data1 = new byte[8];
            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x01;
            data1[3] = 0x40;
            data1[4] = 0x00;
            data1[5] = 0x04;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));
            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            _comPort.Write(data1);
            _comPort.ReadTimeout = 500;

            byte[] buff = _comPort.Read();

            // The minimum length comes from the requested register count: 4 × 2 + 5 = 13 bytes,
            // made of 3 header bytes, 8 data bytes and the CRC.
            if (buff.Length < data1[5] * 2 + 5)
            {
                paramterCfg.s16Addr = 1;
                paramterCfg.s16Baud = 0;
                paramterCfg.m_Parity = 0;
                paramterCfg.m_Stop = 0;
                paramterCfg.s16TempModify = 0;
                paramterCfg.s16HumModify = 0;
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                paramterCfg.s16Addr = 1;
                paramterCfg.s16Baud = 0;
                paramterCfg.m_Parity = 0;
                paramterCfg.m_Stop = 0;
                paramterCfg.s16TempModify = 0;
                paramterCfg.s16HumModify = 0;
                return false;
            }

            byte[] datbyts = new byte[2];

            datbyts[1] = buff[3];
            datbyts[0] = buff[4];
            paramterCfg.s16Addr = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[5];
            datbyts[0] = buff[6];
            paramterCfg.s16Baud = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[7];
            datbyts[0] = buff[8];
            paramterCfg.m_Parity = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[9];
            datbyts[0] = buff[10];
            paramterCfg.m_Stop = BitConverter.ToInt16(datbyts, 0);

            // This block holds no corrections, so both read as 0 even on success. SetInputCfg_TH5
            // writes the corrections to 0x0100, and GetInputCfg_TH5 reads that block.
            paramterCfg.s16TempModify = 0;
            paramterCfg.s16HumModify = 0;

            return true;
        }

        /// <summary>
        /// 读取输入补偿参数 (THP5)
        /// 功能码: 0x03
        /// 地址: 0x0100
        /// 长度: 2 个寄存器
        /// </summary>
        public bool GetInputCfg_TH5(out InputCfg_TH5 cfg)
        {
            byte[] data1 = new byte[8];
            data1[0] = 0xF8;
            data1[1] = 0x03;
            data1[2] = 0x01;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x02;

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));
            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            // Waits 200 ms before sending, on top of the 200 ms pause inside Write.
            System.Threading.Thread.Sleep(200);
            _comPort.Write(data1);
            _comPort.ReadTimeout = 500;

            byte[] buff = _comPort.Read();

            // 2 × 2 + 5 = 9 bytes: 3 header bytes, two registers and the CRC.
            if (buff.Length < data1[5] * 2 + 5)
            {
                cfg.sTempB = 0;
                cfg.sHumB = 0;
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                cfg.sTempB = 0;
                cfg.sHumB = 0;
                return false;
            }

            byte[] datbyts = new byte[2];

            datbyts[1] = buff[3];
            datbyts[0] = buff[4];
            cfg.sTempB = BitConverter.ToInt16(datbyts, 0);

            datbyts[1] = buff[5];
            datbyts[0] = buff[6];
            cfg.sHumB = BitConverter.ToInt16(datbyts, 0);

            return true;
        }

        /// <summary>
        /// 设置通讯参数 (THP5)
        /// 功能码: 0x10
        /// 地址: 0x0140
        /// </summary>
        public bool SetParameter_TH5(ParameterCfg paramterCfg)
        {
            // 17 bytes: 7 header bytes, 8 data bytes for address, baud, parity and stop bits, and
            // the CRC, in the same order GetComnCfg_TH5 decodes.
            byte[] data1 = new byte[17];

            data1[0] = 0xF8;
            data1[1] = 0x10;
            data1[2] = 0x01;
            data1[3] = 0x40;
            data1[4] = 0x00;
            data1[5] = 0x04;
            data1[6] = 0x08;

            byte[] datbyts;

            datbyts = BitConverter.GetBytes(paramterCfg.s16Addr);
            data1[7] = datbyts[1];
            data1[8] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16Baud);
            data1[9] = datbyts[1];
            data1[10] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.m_Parity);
            data1[11] = datbyts[1];
            data1[12] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.m_Stop);
            data1[13] = datbyts[1];
            data1[14] = datbyts[0];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            // As in SetParameter, this 300 ms plus the 200 ms inside Write delays the Read by at
            // least 500 ms.
            System.Threading.Thread.Sleep(300);
            _comPort.Write(data1);

            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置输入补偿参数 (THP5)
        /// 功能码: 0x10
        /// 地址: 0x0100
        /// </summary>
        public bool SetInputCfg_TH5(ParameterCfg paramterCfg)
        {
            // Writes s16TempModify and s16HumModify to the two registers at 0x0100, which
            // GetInputCfg_TH5 reads back into sTempB and sHumB. 0x0100 is also the start of the
            // block ReadBDCfg and SeBDCfg use.
            byte[] data1 = new byte[13];

            data1[0] = 0xF8;
            data1[1] = 0x10;
            data1[2] = 0x01;
            data1[3] = 0x00;
            data1[4] = 0x00;
            data1[5] = 0x02;
            data1[6] = 0x04;

            byte[] datbyts;

            datbyts = BitConverter.GetBytes(paramterCfg.s16TempModify);
            data1[7] = datbyts[1];
            data1[8] = datbyts[0];

            datbyts = BitConverter.GetBytes(paramterCfg.s16HumModify);
            data1[9] = datbyts[1];
            data1[10] = datbyts[0];

            UInt16 iCRC = CArithmetic.CalCrc16(data1, (data1.Length - 2));

            data1[data1.Length - 2] = (byte)iCRC;
            data1[data1.Length - 1] = (byte)(iCRC / 256);

            System.Threading.Thread.Sleep(300);
            _comPort.Write(data1);

            _comPort.ReadTimeout = 1000;
            byte[] buff = _comPort.Read();

            if (buff.Length < 8)
            {
                return false;
            }

            //数据校验
            iCRC = CArithmetic.CalCrc16(buff, (buff.Length - 2));
            uint readCrc = (UInt16)(buff[buff.Length - 1] * 256 + buff[buff.Length - 2]);
            if ((data1[0] != buff[0]) || (data1[1] != buff[1]) || (iCRC != readCrc))
            {
                return false;
            }

            return true;
        }

        #endregion

    }
}
