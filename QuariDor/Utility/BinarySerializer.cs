/*
 * Copies a marshalable object to and from a byte array through a temporary unmanaged buffer sized
 * by Marshal.SizeOf; each method frees that buffer in a finally block.
 */
using System;
using System.Runtime.InteropServices;

namespace QuariDor.Utility
{
    /// <summary>
    /// Provides methods to convert structs into and from byte arrays 
    /// for example useful for converting network messages into structs
    /// useful in .net:  http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dndotnet/html/csharp09022003.asp
    /// </summary>
    public class BinarySerializer
    {
        public static byte[] Serialize(object obj)
        {
            int num = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(num);
            try
            {
                // false, because the new buffer holds no earlier structure to free first.
                Marshal.StructureToPtr(obj, buffer, false);

                byte[] data = new byte[num];
                Marshal.Copy(buffer, data, 0, num);

                // Releases any unmanaged memory that StructureToPtr allocated for fields, after
                // the bytes have been copied out.
                Marshal.DestroyStructure(buffer, obj.GetType());
                return data;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        public static object Deserialize(byte[] data, Type type)
        {
            int num = Marshal.SizeOf(type);
            // Short input gives null instead of an exception; bytes past the struct size are
            // ignored.
            if (num > data.Length) return null;

            IntPtr buffer = Marshal.AllocHGlobal(num);
            try
            {
                Marshal.Copy(data, 0, buffer, num);

                return Marshal.PtrToStructure(buffer, type);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
