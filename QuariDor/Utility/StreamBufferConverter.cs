using System;
using System.IO;

namespace QuariDor.Utility
{
    /// <summary>
    /// Utilities for converting between a stream and some sort of common data structures
    /// </summary>
    public class StreamBufferConverter
    {
        public static void ReadWholeArray(Stream stream, byte[] data)
        {
            int offset=0;
            int remaining = data.Length;
            while (remaining > 0)
            {
                // Stream.Read can return fewer bytes than asked, so the loop keeps reading; for
                // example a 10-byte array may fill as 6 then 4.
                int read = stream.Read(data, offset, remaining);
                // 0 means end of stream before the array was full; the message reports how many
                // bytes were still missing.
                if (read <= 0)
                    throw new EndOfStreamException
                        (String.Format("End of stream reached with {0} bytes left to read", remaining));
                remaining -= read;
                offset += read;
            }
        }
    }
}
