/*
 * Value types for the serial settings, the device address and polling interval, and register
 * blocks read from the device. Because they are structs, assigning one copies it, so forms that
 * edit them must return the result. TPCONValue overlays a float, an Int16 and four bytes on the
 * same storage.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace LANTALIO
{
    // 串口与设备参数, 由 Form1 保存到 CommParam.xml
    public struct CommParam
    {
        public int m_ComPort;
        public int m_Baudrate;
        public Parity m_Parity;
        public int m_Stop;
        public int m_Addr;
        // 数据通信间隔 (秒)
        public int m_Intvl;
        public ParameterCfg m_ParameterCfg;
        /// <summary>
        /// CaliSet reads this and replaces it after each successful device read or write.
        /// </summary>
        public BDCfg m_BDCfg;
    }

    // 设备通讯参数 (寄存器 0x0000 - 0x0005)
    public struct ParameterCfg
    {
        public Int16 s16Addr;
        public Int16 s16Baud;
        public Int16 m_Parity;
        public Int16 m_Stop;
        public Int16 s16TempModify;
        public Int16 s16HumModify;
    }

    // 标定参数 (寄存器 0x0100 - 0x0109), 单位 0.1
    public struct BDCfg
    {
        public Int16 s16TempOutL;
        public Int16 s16TempOutH;
        public Int16 s16HumOutL;
        public Int16 s16HumOutH;
        public Int16 s16HumBD1Theory;
        public Int16 s16HumBD1Real;
        public Int16 s16HumBD2Theory;
        public Int16 s16HumBD2Real;
        public Int16 s16HumBD3Theory;
        public Int16 s16HumBD3Real;
    }

    // THP5 输入补偿参数 (寄存器 0x0100 - 0x0101)
    public struct InputCfg_TH5
    {
        public Int16 sTempB;
        public Int16 sHumB;
    }

    public enum DeviceType
    {
        DT_TH4,
        DT_TH5
    }

    // 浮点数/整数 与字节的转换
    [StructLayout(LayoutKind.Explicit)]
    public struct TPCONValue
    {
        /// <summary>
        /// f and i16 start at the same byte as b0. Writing either field and reading b0..b3 gives
        /// its raw bytes in the host's memory order, and the reverse assembles a value from bytes.
        /// An Int16 uses only b0 and b1.
        /// </summary>
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public Int16 i16;
        [FieldOffset(0)] public byte b0;
        [FieldOffset(1)] public byte b1;
        [FieldOffset(2)] public byte b2;
        [FieldOffset(3)] public byte b3;
    }
}
