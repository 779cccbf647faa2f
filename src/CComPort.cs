/*
 * Wraps one SerialPort for request and reply exchanges on a numbered COM port. Open sets the line
 * settings, opens the port and clears both buffers, and reports success only through its return
 * value. Write sends a frame and then pauses 200 ms. Read blocks for the first reply byte up to
 * ReadTimeout and then drains bytes while more keep arriving. Open, Close, Write and the
 * parameterless Read swallow port errors, so callers see false or an empty array rather than an
 * exception.
 */
using System;
using System.IO.Ports;

namespace LANTALIO
{
    //系统中的COM口管理类
    public class CComPort
    {
        public bool m_Stat;
        /// <summary>
        /// 提供串口超时
        /// </summary>
        public int ReadTimeout
        {
            // Falls back to 100 when reading the port's timeout throws; the setter drops any
            // exception, so a rejected value leaves the old timeout in place.
            get
            {
                try
                {
                    return _port.ReadTimeout;
                }
                catch
                {
                    return 100;
                }
            }
            set
            {
                try
                {
                    _port.ReadTimeout = value;
                }
                catch
                {
                }
            }
        }
        private SerialPort _port = new SerialPort();
        //串口缓存收到的数据
        public byte[] m_TempData = new byte[0];
        public bool IsOpen
        {
            get { return _port.IsOpen; }
        }


        /// <summary>
        /// A comPort below 1 returns false without touching the port. An open port is closed first
        /// so the new settings take effect on the next open. The settings are assigned outside the
        /// try, so a value the port rejects still throws here. Only the open and the buffer clears
        /// are guarded, and a failure there shows only as a false return.
        /// </summary>
        public bool Open(int comPort, int baudrate, Parity parity, int byteSize, StopBits stopBits)
        {
            if (comPort < 1) { return false; }

            if (_port.IsOpen)
            {
                _port.Close();
            }
            _port.PortName = "COM" + comPort.ToString(); //端口号

            _port.BaudRate = baudrate;                      //端口波特率

            _port.Parity = parity;  //奇偶校验模式
            _port.DataBits = byteSize;  //数据位
            _port.StopBits = stopBits;  //停止位

            // The protocol methods each set their own ReadTimeout before reading, so this 1000 ms
            // holds only until the first of them runs.
            _port.ReadTimeout = 1000;   //超时 (ms)

            _port.WriteBufferSize = 1024;           //写入缓存
            _port.ReadBufferSize = 1024;            //读取缓存(建议比要读取的包最大长度大)

            _port.RtsEnable = true;
            _port.DtrEnable = true;
            try
            {

                _port.Open();
                //清空缓存
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                _port.ReceivedBytesThreshold = 1;

            }
            catch
            {
            }

            return _port.IsOpen;
        }

        /// <summary>
        /// Returns an empty array at once when nothing is buffered yet, so it never waits for a
        /// reply to start. Otherwise it keeps reading until the buffer is empty and at least
        /// NumBytes bytes have arrived. Each port Read blocks up to ReadTimeout; a timeout drops
        /// what was read and returns 0xFF 0xFF 0xFF. Only TimeoutException is caught here.
        /// </summary>
        public byte[] Read(int NumBytes)
        {
            byte[] retData = new byte[0];

            if (_port.IsOpen && _port.BytesToRead > 0)
            {
                try
                {
                    int len = 0;
                    byte[] data1 = new byte[256];

                    ///尝试读取数据
                    //并得到数据长度
                    len = _port.Read(data1, len, 1);

                    while (_port.BytesToRead > 0 || len < NumBytes)
                    {
                        len += _port.Read(data1, len, data1.Length - len);
                        //读取一帧数据没那么快, 稍等一下...
                        System.Threading.Thread.Sleep(5);
                    }

                    byte[] retData1 = new byte[len];

                    //数据转移
                    Array.Copy(data1, retData1, len);

                    return retData1;
                }
                catch (System.TimeoutException)
                {
                    retData = new byte[3] { 0xff, 0xff, 0xff };
                }
            }

            return retData;
        }

        /// <summary>
        /// Keeps the port's current DataBits and StopBits, which are the SerialPort defaults until
        /// another Open changes them.
        /// </summary>
        public bool Open(int comPort, int baudrate, Parity parity)
        {
            return Open(comPort, baudrate, parity, _port.DataBits, _port.StopBits);
        }

        /// <summary>
        /// A stopBits of 0 selects one stop bit; any other value selects two.
        /// </summary>
        public bool Open(int comPort, int baudrate, Parity parity, int stopBits)
        {
            StopBits stopbits;
            if (stopBits == 0)
            {
                stopbits = StopBits.One;
            }
            else
            {
                stopbits = StopBits.Two;

            }
            return Open(comPort, baudrate, parity, _port.DataBits, stopbits);
        }

        public void Close()
        {
            try
            {
                if (_port.IsOpen)
                {
                    _port.Close();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Blocks up to ReadTimeout for the first byte, then keeps reading while bytes are waiting,
        /// sleeping 6 ms after each read. The frame ends at the first check that finds the buffer
        /// empty, so a gap longer than the sleep splits a reply. Bytes are gathered in a 256-byte
        /// buffer. Any exception, including a timeout or a closed port, yields an empty array,
        /// which callers treat as no reply.
        /// </summary>
        public byte[] Read()
        {
            int len;
            byte[] Data;

            try
            {
                len = 0;
                Data = new byte[256];


                ///尝试读取数据
                //并得到数据长度
                len = _port.Read(Data, len, 1);


                while (_port.BytesToRead > 0)
                {
                    len += _port.Read(Data, len, Data.Length - len);


                    //读取一帧数据没那么快, 稍等一下...
                    System.Threading.Thread.Sleep(6);
                }

                byte[] retData = new byte[len];

                //数据转移
                Array.Copy(Data, retData, len);

                return retData;
            }
            catch
            {
                byte[] retData = new byte[0];

                return retData;
            }

        }

        /// <summary>
        /// The 200 ms pause after sending sets a fixed delay before the caller's Read starts;
        /// failures such as a closed port are dropped silently.
        /// </summary>
        public void Write(byte[] bytes)
        {
            try
            {
                _port.Write(bytes, 0, bytes.Length);
                System.Threading.Thread.Sleep(200);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends only bytes[0..len), so callers can build a frame inside a larger buffer.
        /// </summary>
        public void Write(byte[] bytes, int len)
        {
            try
            {
                _port.Write(bytes, 0, len);
                System.Threading.Thread.Sleep(200);
            }
            catch
            {
            }
        }
    }
}
