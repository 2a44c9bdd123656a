/// <summary>
/// The CMNGChunk encapsulates one chunk of a MNG stream:
/// a 4 byte big endian data length, a 4 letter name, the data and a 4 byte CRC.
/// </summary>
public class CMNGChunk
{
    private uint mLength = 0;
    private string mName = null;
    private byte[] mData = null;
    private uint mCrc = 0;

    /// <summary>
    /// Read the next chunk from the stream
    /// </summary>
    /// <param name="stream">The stream positioned at the start of a chunk</param>
    public CMNGChunk(System.IO.Stream stream)
    {
        mLength = CStreamHelper.ParseUint(CStreamHelper.ReadStream(stream, 4), 4);
        mName = System.Text.Encoding.ASCII.GetString(CStreamHelper.ReadStream(stream, 4));
        mData = CStreamHelper.ReadStream(stream, mLength);
        mCrc = CStreamHelper.ParseUint(CStreamHelper.ReadStream(stream, 4), 4);
    }

    /// <summary>
    /// Type a chunk that was read: it must carry the name of the type.
    /// </summary>
    /// <param name="chunk">The chunk read from the stream</param>
    /// <param name="name">The name the chunk type expects</param>
    protected CMNGChunk(CMNGChunk chunk, string name)
    {
        if (chunk.mName != name)
        {
            throw new System.ApplicationException("Chunk " + chunk.mName + " is not a " + name + " chunk.");
        }
        mLength = chunk.mLength;
        mName = chunk.mName;
        mData = chunk.mData;
        mCrc = chunk.mCrc;
    }

    public string Name { get { return mName; } }

    public uint Length { get { return mLength; } }

    public byte[] Data { get { return mData; } }

    public uint Crc { get { return mCrc; } }
}
