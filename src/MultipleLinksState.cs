/*
 * Holds pasted link text and a loaded file path, both empty by default, plus two flags.
 */
namespace MiniLoadNG
{
    internal sealed class MultipleLinksState
    {
        public string LinksText { get; set; } = string.Empty;

        public string LoadedFilePath { get; set; } = string.Empty;

        public bool IsReadOnly { get; set; }

        public bool ShowClearButton { get; set; }
    }
}
