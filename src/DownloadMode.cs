namespace MiniLoadNG
{
    /// <summary>
    /// The values are the saved format indexes and follow the order of the radio buttons.
    /// </summary>
    internal enum DownloadMode
    {
        OriginalFormat = 0,
        BestAudio = 1,
        Mp3_128Vbr = 2,
        Mp3_256Kbps = 3
    }
}
