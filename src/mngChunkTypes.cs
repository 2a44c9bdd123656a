/// <summary>
/// The CMENDChunk encapsulates the 'MEND' chunk of type CMNGChunk
/// </summary>
public class CMENDChunk : CMNGChunk
{
    // The Name of this Chunk
    public const string NAME = "MEND";

    public CMENDChunk(CMNGChunk chunk)
        : base(chunk, NAME)
    {

    }
}

/// <summary>
/// The CTERMChunk encapsulates the 'TERM' chunk of type CMNGChunk
/// </summary>
public class CTERMChunk : CMNGChunk
{
    // The Name of this Chunk
    public const string NAME = "TERM";

    public CTERMChunk(CMNGChunk chunk)
        : base(chunk, NAME)
    {

    }
}

/// <summary>
/// The CBKGDChunk encapsulates the 'bKGD' chunk of type CMNGChunk
/// </summary>
public class CBKGDChunk : CMNGChunk
{
    // The Name of this Chunk
    public const string NAME = "bKGD";

    public CBKGDChunk(CMNGChunk chunk)
        : base(chunk, NAME)
    {

    }
}
