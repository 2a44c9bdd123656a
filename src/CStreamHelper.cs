/// <summary>
/// The CStreamHelper provides various helper functions for handling System.IO.Stream Instances
/// </summary>
public class CStreamHelper
{
    public CStreamHelper()
    {

    }

    /// <summary>
    /// Read the specified number of bytes from a System.IO.Stream Instance
    /// </summary>
    /// <param name="stream">The stream that we will be reading from</param>
    /// <param name="count">The number of bytes we are expecting to read</param>
    /// <returns></returns>
    public static byte[] ReadStream(System.IO.Stream stream, uint count)
    {
        // Sized up front so the result is always exactly count bytes. A count of 0 returns an
        // empty array without calling Read.
        byte[] buffer = new byte[count];

        try
        {
            int read = 0;
            // Stream.Read may return fewer bytes than requested, so keep reading until the buffer
            // is full.
            while (read < count)
            {
                int n = stream.Read(buffer, read, (int)count - read);
                // A return of 0 means the stream ended early. Throwing stops a partly filled
                // buffer from being returned as if complete.
                if (n == 0)
                {
                    throw new System.IO.EndOfStreamException();
                }
                read += n;
            }
        }
        catch (System.IO.IOException)
        {
            throw;
        }

        return buffer;
    }

    /// <summary>
    /// The ParseUint function will parses a variable up to 4 bytes long from an array
    /// giving the byte array represents a big endian encoded value
    /// </summary>
    /// <param name="buffer">the byte array to parse the value from</param>
    /// <param name="uintLengthInBytes">the number of bytes that the value consumes in the byte array</param>
    /// <returns></returns>
    public static uint ParseUint(byte[] buffer, int uintLengthInBytes)
    {
        // Local offset, so this overload always parses from the start of the buffer and the caller
        // sees no advance.
        int offset = 0;
        return ParseUint(buffer, uintLengthInBytes, ref offset);
    }

    /// <summary>
    /// The ParseUint function will parses a variable up to 4 bytes long from an array
    /// giving the byte array represents a big endian encoded value
    /// </summary>
    /// <param name="buffer">the byte array to parse the value from</param>
    /// <param name="uintLengthInBytes">the number of bytes that the value consums in the byte array</param>
    /// <param name="offset">The offset into the buffer where the uint resides. The function will increment the offset by uintLengthInBytes on returning</param>
    /// <returns></returns>
    public static uint ParseUint(byte[] buffer, int uintLengthInBytes, ref int offset)
    {
        uint result = 0;

        // At most 4 bytes keeps the largest shift at 24 bits, so no byte is shifted out of the
        // uint.
        if (uintLengthInBytes > sizeof(uint))
        {
            throw new System.ArgumentException(string.Format("Function can only be used to parse up to {0} bytes from the buffer", sizeof(uint)));
        }
        if ((buffer.Length - offset) < uintLengthInBytes)
        {
            throw new System.ArgumentException(string.Format("buffer is not long enough to extract {0} bytes at offset {1}", uintLengthInBytes, offset));
        }

        // Walks from the last byte back while ctr2 counts up, so the last byte is least
        // significant. For example, bytes 01 02 at offset 0 with length 2 give 0x0102 = 258.
        for (int ctr = (offset + uintLengthInBytes) - 1, ctr2 = 0; ctr >= offset; --ctr, ++ctr2)
        {
            result |= ((uint)buffer[ctr] << (ctr2 * 8));
        }

        // Advancing the offset lets successive calls read consecutive fields.
        offset = offset + uintLengthInBytes;

        return result;
    }
}
