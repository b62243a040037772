namespace MiniLoadNG
{
    internal static class AppInfo
    {
        public const string appn = "Mini load NG";
        public const string ver = "V1.1";

        /// <summary>
        /// Builds the shared title from the name and version, for example "Mini load NG V1.1 by
        /// BelbeVo".
        /// </summary>
        public static string AppTitle => $"{appn} {ver} by BelbeVo";

        public static string GetWindowTitle(string windowName)
        {
            return $"{windowName}: {AppTitle}";
        }
    }
}
