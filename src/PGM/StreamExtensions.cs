using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace PGM
{
    /// <summary>
    /// Instance Stream.CopyTo wins overload resolution, so this runs only when called statically.
    /// </summary>
    public static class StreamExtensions
    {
        public static void CopyTo(this Stream input, Stream output)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            if (output == null) { throw new ArgumentNullException("output"); }

            byte[] buffer = new byte[8192];
            int bytesRead;
            // Read returns 0 only at end of stream.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
    }
}
