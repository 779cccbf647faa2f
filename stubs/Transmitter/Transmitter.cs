// Stand-in for the temperature-humidity transmitter, a device. It opens a pseudo-terminal, links
// COM<port> in the working directory to it, and answers Modbus RTU as the device that CComm_Modbus
// talks to, from a store of 16-bit registers. It keeps serving while the program closes and reopens
// the port. The tests use it as a class.
// Usage: mono Transmitter.exe [port=1] [temperature=25.0] [humidity=50.0] [TH4|TH5]
// A line "temperature humidity" on standard input changes the readings while it runs.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Transmitter
{
    public class Transmitter
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int symlink(string target, string linkpath);
        [DllImport("libc")] static extern int unlink(string path);

        const int O_RDWR = 0x2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800, F_GETFL = 3, F_SETFL = 4;

        public readonly ushort[] Registers = new ushort[0x10000];
        // The last request whose CRC checked.
        public byte[] LastRequest;

        readonly string _link;
        int _fd = -1;
        volatile bool _running;
        Thread _thread;

        public Transmitter(int port, double temperature, double humidity, string model)
        {
            _link = "COM" + port;
            Registers[0x0000] = 1;
            SetReadings(temperature, humidity);
            Registers[0x0100] = unchecked((ushort)-200);
            Registers[0x0101] = 800;
            Registers[0x0103] = 1000;
            Registers[0x0140] = 1;
            string version = (model + " V1.00.00").PadRight(12).Substring(0, 12);
            for (int i = 0; i < 6; i++)
                Registers[0x1000 + i] = (ushort)(version[2 * i] << 8 | version[2 * i + 1]);
        }

        // Readings in degrees and %RH, held x10.
        public void SetReadings(double temperature, double humidity)
        {
            Registers[0x0020] = unchecked((ushort)(short)Math.Round(temperature * 10));
            Registers[0x0021] = unchecked((ushort)(short)Math.Round(humidity * 10));
        }

        public void Start()
        {
            _fd = posix_openpt(O_RDWR | O_NOCTTY);
            if (_fd < 0 || grantpt(_fd) != 0 || unlockpt(_fd) != 0)
                throw new IOException("no pseudo-terminal");
            fcntl(_fd, F_SETFL, fcntl(_fd, F_GETFL, 0) | O_NONBLOCK);
            unlink(_link);
            symlink(Marshal.PtrToStringAnsi(ptsname(_fd)), _link);
            _running = true;
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _running = false;
            _thread.Join();
            close(_fd);
            unlink(_link);
        }

        // Reading the master gives nothing (EAGAIN, or EIO while the port is closed) between requests.
        void Serve()
        {
            byte[] buf = new byte[256];
            while (_running)
            {
                Thread.Sleep(10);
                MemoryStream request = new MemoryStream();
                int n;
                while ((n = (int)read(_fd, buf, (IntPtr)buf.Length)) > 0)
                    request.Write(buf, 0, n);
                byte[] reply = Answer(request.ToArray());
                if (reply != null)
                    write(_fd, reply, (IntPtr)reply.Length);
            }
        }

        static ushort Crc(byte[] frame, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= frame[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        // The reply to one request, or null for none.
        byte[] Answer(byte[] req)
        {
            int len = req.Length;
            if (len < 4 || Crc(req, len - 2) != (req[len - 2] | req[len - 1] << 8))
                return null;
            LastRequest = req;
            if (req[1] < 0x20 && len < 8)
                return null;
            byte[] reply;
            int start = req[2] << 8 | req[3];
            int value = len >= 6 ? req[4] << 8 | req[5] : 0;
            switch (req[1])
            {
                case 0x03:
                    reply = new byte[5 + value * 2];
                    reply[2] = (byte)(value * 2);
                    for (int i = 0; i < value; i++)
                    {
                        ushort r = Registers[(start + i) & 0xFFFF];
                        reply[3 + 2 * i] = (byte)(r >> 8);
                        reply[4 + 2 * i] = (byte)r;
                    }
                    break;
                case 0x06:
                    Registers[start] = (ushort)value;
                    reply = new byte[8];
                    Array.Copy(req, reply, 6);
                    break;
                case 0x10:
                    if (len != 9 + req[6])
                        return null;
                    for (int i = 0; i < value; i++)
                        Registers[(start + i) & 0xFFFF] = (ushort)(req[7 + 2 * i] << 8 | req[8 + 2 * i]);
                    reply = new byte[8];
                    Array.Copy(req, reply, 6);
                    break;
                case 0x21:
                case 0x22:
                case 0x23:
                case 0x24:
                    reply = (byte[])req.Clone();
                    break;
                // Any function code not handled above gets no reply here, whereas a Modbus RTU
                // slave, as the protocol defines, answers an unsupported function with an
                // exception response: the function code with its top bit set.
                default:
                    return null;
            }
            reply[0] = req[0];
            reply[1] = req[1];
            ushort crc = Crc(reply, reply.Length - 2);
            reply[reply.Length - 2] = (byte)crc;
            reply[reply.Length - 1] = (byte)(crc >> 8);
            return reply;
        }

        public static void Main(string[] args)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            int port = args.Length > 0 ? int.Parse(args[0]) : 1;
            double temperature = args.Length > 1 ? double.Parse(args[1], inv) : 25.0;
            double humidity = args.Length > 2 ? double.Parse(args[2], inv) : 50.0;
            string model = args.Length > 3 ? args[3] : "TH4";
            Transmitter device = new Transmitter(port, temperature, humidity, model);
            device.Start();
            Console.WriteLine("{0} transmitter on COM{1}; type \"temperature humidity\" to change the readings", model, port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                double t, h;
                if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, inv, out t)
                    && double.TryParse(parts[1], NumberStyles.Float, inv, out h))
                    device.SetReadings(t, h);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
