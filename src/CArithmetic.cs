/*
 * Stateless helpers for the serial protocol code: a Modbus RTU CRC-16 over a byte prefix, an 8-bit
 * LRC, and conversion of a float or Int16 into bytes through TPCONValue. It also moves structs to
 * and from byte arrays through a temporary unmanaged buffer, and checks that a string holds only a
 * plain number. No method keeps state, so they can be called in any order.
 */
using System;

namespace LANTALIO
{
    public class CArithmetic
    {
        /// <summary>
        /// Computes the Modbus RTU CRC-16 (start 0xFFFF, reflected polynomial 0xA001) over
        /// buf[0..len). For each bit, b is 1 exactly when the low bits of x and a differ, which is
        /// the XOR the standard shift loop tests; both are then shifted and x is XORed with 0xA001.
        /// Callers send the low byte of the result first. With len 0 the result is 0xFFFF.
        /// </summary>
        public static UInt16 CalCrc16(byte[] buf, int len)
        {
            byte crc_hi = 0xFF; /* high CRC byte initialized */
            byte crc_lo = 0xFF;
            UInt16 x;
            UInt16 a, b, i;

            for (i = 0; i < len; i++)
            {

                x = (UInt16)(crc_hi * 256 + crc_lo);

                a = buf[i];

                for (int j = 0; j < 8; j++)
                {
                    b = (UInt16)(x % 2 + a % 2);

                    x /= 2;
                    a /= 2;
                    if (b == 1) { x ^= 0xA001; }
                }

                crc_hi = (byte)(x / 256);

                crc_lo = (byte)(x % 256);
            }

            /* compose the crc */
            return (UInt16)(crc_hi * 256 + crc_lo);
        }

        /// <summary>
        /// Returns the two's complement of the byte sum of buf[0..len), so the data bytes plus the
        /// result add up to 0 modulo 256. Example: 0x01 and 0x02 sum to 0x03, ~0x03 + 1 gives 0xFD,
        /// and 0x03 + 0xFD = 0x100. With len 0 it returns 0.
        /// </summary>
        public static byte LRC_check(byte[] buf, byte len)
        {
            byte lrc = 0;
            byte i = 0;
            for (i = 0; i < len; i++)
            {
                lrc += buf[i];
            }
            return (byte)(~lrc + 1);
        }

        /// <summary>
        /// Stores dat in a TPCONValue and returns a new 4-byte array filled from its fields b0 to
        /// b3 in that order; no byte swap happens here.
        /// </summary>
        public static byte[] float2Byte(float dat)
        {
            byte[] bytes = null;
            TPCONValue un = new TPCONValue();
            bytes = new byte[4];
            un.f = dat;

            bytes[0] = un.b0;
            bytes[1] = un.b1;
            bytes[2] = un.b2;
            bytes[3] = un.b3;

            return bytes;
        }
        /// <summary>
        /// Works like float2Byte but sets i16 and returns a 2-byte array from b0 and b1.
        /// </summary>
        public static byte[] Value2Byte(Int16 dat)
        {
            byte[] bytes = null;
            TPCONValue un = new TPCONValue();
            bytes = new byte[2];
            un.i16 = dat;
            bytes[0] = un.b0;
            bytes[1] = un.b1;

            return bytes;
        }

        /// <summary>
        /// Returns the struct's marshaled bytes, in its marshaled layout rather than its managed
        /// one; obj must be non-null, since its size comes from the instance.
        /// </summary>
        public static byte[] StructToArray(Object obj)
        {

            int BUFFSIZE = System.Runtime.InteropServices.Marshal.SizeOf(obj);
            byte[] arr = new byte[BUFFSIZE];
            IntPtr buff = System.Runtime.InteropServices.Marshal.AllocHGlobal(BUFFSIZE);
            System.Runtime.InteropServices.Marshal.StructureToPtr(obj, buff, false);
            System.Runtime.InteropServices.Marshal.Copy(buff, arr, 0, BUFFSIZE);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(buff);
            return arr;

        }

        /// <summary>
        /// Any exception from the copy, such as an array too short for the struct, is logged and
        /// thrown again.
        /// </summary>
        public static void ArrayToStruct(byte[] array, ref Object obj, int startoffset)
        {
            // obj must be non-null, because both the size and the target type come from the
            // instance passed in; the struct is read from array[startoffset .. startoffset +
            // size).
            int size = System.Runtime.InteropServices.Marshal.SizeOf(obj);

            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
            System.Runtime.InteropServices.Marshal.Copy(new byte[size], 0, buffer, size);
            // This first conversion reads the zeroed buffer. Its result is overwritten on the next
            // call below.
            obj = System.Runtime.InteropServices.Marshal.PtrToStructure(buffer, obj.GetType());
            try
            {
                System.Runtime.InteropServices.Marshal.Copy(array, startoffset, buffer, size);
            }
            catch (Exception err)
            {
                Console.WriteLine(err.ToString());
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
                throw;
            }
            obj = System.Runtime.InteropServices.Marshal.PtrToStructure(buffer, obj.GetType());
            System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);

        }

        /// <summary>
        /// Accepts only ASCII '-', '.' and digits and stops at the first other byte; after that, an
        /// empty string, a lone "-" or a string ending in "." is rejected. Examples: "-1.5" and
        /// "12" pass, "1." and "1e3" fail. Non-ASCII characters become '?' under ASCII encoding and
        /// so fail.
        /// </summary>
        public static bool isNumberic(string message)
        {
            bool isValid = true;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(message);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0x2D || bytes[i] == 0x2E || (bytes[i] >= 0x30 && bytes[i] <= 0x39))
                {
                    isValid = true;
                }
                else
                {
                    isValid = false;
                    break;
                }
            }
            if (bytes.Length == 0)
            {
                isValid = false;
            }
            else
            {
                if (bytes.Length == 1 && bytes[0] == 0x2D)
                {
                    isValid = false;
                }
                if (bytes[bytes.Length - 1] == 0x2E)
                {
                    isValid = false;
                }
            }

            return isValid;
        }
    }
}
