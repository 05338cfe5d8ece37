using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Garlevik.Xnl.Constants;

namespace Garlevik
{
    /// <summary>
    /// Helpers shared by every part: the binary layout of the [StructField] message classes,
    /// CAI addresses, the validators of the settings fields, and the system's route command.
    /// </summary>
    public static class Util
    {
        #region Binary layout

        /// <summary>
        /// Reads the [StructField] properties of obj in Order from data, starting at index, and
        /// returns the index just past the last byte read.
        /// </summary>
        public static int Read(object obj, byte[] data, int index, ByteOrder order, bool inherited)
        {
            foreach (PropertyInfo p in StructFields(obj.GetType(), inherited))
            {
                Type t = p.PropertyType;
                object value;
                // The byte count comes from the property's current value, so it must be sized
                // first, as XcmpDataPayload.PayloadLength does; null reads nothing.
                if (t == typeof(byte[]))
                {
                    byte[] current = (byte[])p.GetValue(obj, null);
                    int n = current == null ? 0 : current.Length;
                    byte[] bytes = new byte[n];
                    Array.Copy(data, index, bytes, 0, n);
                    index += n;
                    value = bytes;
                }
                else if (t == typeof(string))
                {
                    // A string runs to a zero byte or the end of data, and the zero is consumed.
                    // Example: bytes 41 42 00 at index 0 give "AB" and index 3.
                    int end = index;
                    while (end < data.Length && data[end] != 0)
                    {
                        end++;
                    }
                    StringBuilder sb = new StringBuilder(end - index);
                    for (int i = index; i < end; i++)
                    {
                        sb.Append((char)data[i]);
                    }
                    value = sb.ToString();
                    index = end < data.Length ? end + 1 : end;
                }
                else
                {
                    // Types SizeOf does not know, such as long, bool or a class, are skipped: no
                    // bytes are consumed and the value is unchanged.
                    int size = SizeOf(t);
                    if (size == 0)
                    {
                        continue;
                    }
                    ulong bits = 0;
                    for (int i = 0; i < size; i++)
                    {
                        // Example with size 2: bytes 12 34 read as 0x1234 big-endian and 0x3412
                        // little-endian.
                        int shift = order == ByteOrder.BIG_ENDIAN ? 8 * (size - 1 - i) : 8 * i;
                        bits |= (ulong)data[index + i] << shift;
                    }
                    index += size;
                    value = FromBits(t, bits);
                }
                if (p.CanWrite)
                {
                    p.SetValue(obj, value, null);
                }
            }
            return index;
        }

        /// <summary>
        /// Writes the [StructField] properties of obj in Order into data, starting at index, and
        /// returns the index just past the last byte written.
        /// </summary>
        public static int Write(object obj, byte[] data, int index, ByteOrder order, bool inherited)
        {
            foreach (PropertyInfo p in StructFields(obj.GetType(), inherited))
            {
                Type t = p.PropertyType;
                object value = p.GetValue(obj, null);
                if (t == typeof(byte[]))
                {
                    byte[] bytes = (byte[])value ?? new byte[0];
                    Array.Copy(bytes, 0, data, index, bytes.Length);
                    index += bytes.Length;
                }
                else if (t == typeof(string))
                {
                    // No terminating zero is written, and each char keeps only its low byte:
                    // 0x0141 becomes 0x41.
                    foreach (char c in (string)value ?? String.Empty)
                    {
                        data[index++] = (byte)c;
                    }
                }
                else
                {
                    // data must already be large enough; an index past its end throws.
                    int size = SizeOf(t);
                    if (size == 0)
                    {
                        continue;
                    }
                    ulong bits = ToBits(value);
                    for (int i = 0; i < size; i++)
                    {
                        int shift = order == ByteOrder.BIG_ENDIAN ? 8 * (size - 1 - i) : 8 * i;
                        data[index + i] = (byte)(bits >> shift);
                    }
                    index += size;
                }
            }
            return index;
        }

        /// <summary>
        /// With inherited, classes run from the root base down to type, and Order sorts only within
        /// one class, so every base field comes before a derived one whatever its Order.
        /// </summary>
        private static IEnumerable<PropertyInfo> StructFields(Type type, bool inherited)
        {
            List<Type> types = new List<Type>();
            for (Type t = type; t != null && inherited; t = t.BaseType)
            {
                types.Insert(0, t);
            }
            if (!inherited)
            {
                types.Add(type);
            }
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            return types.SelectMany(t => t.GetProperties(flags)
                .Select(p => new { Property = p, Field = (StructFieldAttribute)Attribute.GetCustomAttribute(p, typeof(StructFieldAttribute)) })
                .Where(x => x.Field != null)
                .OrderBy(x => x.Field.Order)
                .Select(x => x.Property));
        }

        /// <summary>
        /// Widths on the wire. Enums use their underlying type, and 0 marks a type that Read and
        /// Write skip.
        /// </summary>
        private static int SizeOf(Type t)
        {
            if (t.IsEnum)
            {
                t = Enum.GetUnderlyingType(t);
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return 1;
                case TypeCode.UInt16:
                case TypeCode.Int16:
                    return 2;
                case TypeCode.UInt32:
                case TypeCode.Int32:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Signed values go through the unsigned type of the same width, so (short)-2 gives 0xFFFE
        /// rather than a sign-extended 64-bit value.
        /// </summary>
        private static ulong ToBits(object value)
        {
            if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            }
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte: return (byte)value;
                case TypeCode.SByte: return (byte)(sbyte)value;
                case TypeCode.UInt16: return (ushort)value;
                case TypeCode.Int16: return (ushort)(short)value;
                case TypeCode.UInt32: return (uint)value;
                default: return (uint)(int)value;
            }
        }

        /// <summary>
        /// Truncating to the width undoes ToBits: 0xFFFE as Int16 gives -2.
        /// </summary>
        private static object FromBits(Type t, ulong bits)
        {
            if (t.IsEnum)
            {
                return Enum.ToObject(t, FromBits(Enum.GetUnderlyingType(t), bits));
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: return (byte)bits;
                case TypeCode.SByte: return (sbyte)bits;
                case TypeCode.UInt16: return (ushort)bits;
                case TypeCode.Int16: return (short)bits;
                case TypeCode.UInt32: return (uint)bits;
                default: return (int)bits;
            }
        }

        public static byte[] ReverseBytes(byte[] bytes)
        {
            byte[] reversed = (byte[])bytes.Clone();
            Array.Reverse(reversed);
            return reversed;
        }

        public static void ReverseBytes(byte[] bytes, int start, int count)
        {
            Array.Reverse(bytes, start, count);
        }

        /// <summary>
        /// A TLV value's bytes, most significant first (such as 00 00 65), as the decimal number
        /// they hold ("101").
        /// </summary>
        public static string byteArrayDecimalToString(byte[] value)
        {
            ulong number = 0;
            foreach (byte b in value)
            {
                // Past 8 bytes the high bytes shift out, so only the last 8 count; an empty array
                // gives "0".
                number = (number << 8) | b;
            }
            return number.ToString();
        }

        #endregion

        #region Addresses

        /// <summary>
        /// The CAI address of a radio or group: the network ID, then the 24-bit ID.
        /// </summary>
        public static IPAddress GetIPAddress(byte networkID, int id)
        {
            // Bits above the 24-bit ID are dropped: network 10 with ID 66051 (0x010203) gives
            // 10.1.2.3.
            return new IPAddress(new byte[] { networkID, (byte)(id >> 16), (byte)(id >> 8), (byte)id });
        }

        public static void GetNetwordIDAndGarlevikID(IPAddress address, out byte networkID, out int id)
        {
            byte[] bytes = address.GetAddressBytes();
            networkID = bytes[0];
            id = (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        public static bool ValidIP(string ip)
        {
            if (String.IsNullOrEmpty(ip))
            {
                return false;
            }
            string[] octets = ip.Split('.');
            int n;
            // Each octet is one to three digits up to 255. "010" passes, while "+1", " 1" and
            // "1.2.3" fail.
            return octets.Length == 4 && octets.All(o => o.Length > 0 && o.Length <= 3 && o.All(Char.IsDigit) && Int32.TryParse(o, out n) && n <= 255);
        }

        public static int IPInNumber(string ip)
        {
            return (int)ip.Split('.').Aggregate(0u, (number, octet) => (number << 8) | UInt32.Parse(octet));
        }

        #endregion

        #region Field validators

        public static string IntOnly(string text)
        {
            return new string((text ?? String.Empty).Where(Char.IsDigit).ToArray());
        }

        public static string ValidPortRange(string text)
        {
            return InRange(text, 1, 65535);
        }

        public static string ValidNetID(string text)
        {
            return InRange(text, 1, 126);
        }

        /// <summary>
        /// An empty text stays empty, a value above max loses its last digit and a value below min
        /// is cleared.
        /// </summary>
        private static string InRange(string text, int min, int max)
        {
            long value;
            if (String.IsNullOrEmpty(text))
            {
                return String.Empty;
            }
            if (!Int64.TryParse(text, out value) || value > max)
            {
                return text.Remove(text.Length - 1);
            }
            return value < min ? String.Empty : text;
        }

        public static string ValidGrpNetID(string text)
        {
            int value;
            // Only a whole value from 225 to 239 is kept; anything else, including a partial
            // entry, is cleared.
            return Int32.TryParse(text, out value) && value >= 225 && value <= 239 ? text : String.Empty;
        }

        /// <summary>
        /// Keeps a text that begins any of 225 to 239: "2", "22" and "23" stay, "24" becomes "2"
        /// and "224" becomes "22".
        /// </summary>
        public static string ValidPartialGrpNetID(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return String.Empty;
            }
            for (int id = 225; id <= 239; id++)
            {
                if (id.ToString().StartsWith(text, StringComparison.Ordinal))
                {
                    return text;
                }
            }
            return text.Remove(text.Length - 1);
        }

        public static string FormatAllStringsUpperCase(string text)
        {
            return text.ToUpper();
        }

        #endregion

        #region Routes

        public static string RoutePrint()
        {
            int exitCode;
            return Route("print", out exitCode);
        }

        public static int AddRoute(string destination, string mask, string gateway, string metric, bool persistent)
        {
            int exitCode;
            // Values are joined with spaces and not quoted, so each must be one token.
            string args = (persistent ? "-p " : "") + "add " + destination + " mask " + mask + " " + gateway;
            if (!String.IsNullOrEmpty(metric))
            {
                args += " metric " + metric;
            }
            Route(args, out exitCode);
            return exitCode;
        }

        public static int DeleteRoute(string destination, string mask, bool persistent)
        {
            int exitCode;
            Route((persistent ? "-p " : "") + "delete " + destination + " mask " + mask, out exitCode);
            return exitCode;
        }

        /// <summary>
        /// Runs the system's route command and returns its output.
        /// </summary>
        private static string Route(string args, out int exitCode)
        {
            ProcessStartInfo psi = new ProcessStartInfo("route", args);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            using (Process process = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit so a full output pipe cannot stall
                // the command.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        #endregion
    }
}
