/// <summary>
/// The CMNGHeader encapsulates the first 8 bytes of a MNG stream.
/// It performs the test to indicate whether the stream is really a MNG file or not.
/// </summary>
public class CMngHeader
{
    // The MNG file starts with an MNG Signature
    private byte[] mSignature = null;

    // This is the signature we're expecting to find in this chunk.
    static private byte[] mExpectedSignature =
    {
        0x8A, 0x4D, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A
    };

    /// <summary>
    /// Construct an instance of the CMNGHeader
    /// </summary>
    public CMngHeader()
    {
        mSignature = null;
    }

    /// <summary>
    /// The Read functions read the MNG header from the stream and performs the tests
    /// required to determine if the stream is a vlaid MNG stream.
    /// </summary>
    /// <param name="stream">Pass the Stream here from which the previous CMNGChunk was read for correct parsing of the stream</param>
    public void Read(System.IO.Stream stream)
    {
        if (!stream.CanRead)
        {
            throw new System.ArgumentException("Stream is not readable");
        }

        try
        {
            mSignature = CStreamHelper.ReadStream(stream, 8);
        }
        catch (System.Exception)
        {
            throw;
        }

        if (mSignature.Length == mExpectedSignature.Length)
        {
            for (int ctr = 0; ctr < mExpectedSignature.Length; ++ctr)
            {
                if (mExpectedSignature[ctr] != mSignature[ctr])
                {
                    throw new System.ApplicationException("MNG signature not found.");
                }
            }
        }
        else
        {
            throw new System.ApplicationException("MNG signature not found.");
        }
    }
}
