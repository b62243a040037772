namespace MiniLoadNG
{
    internal static class AppInfo
    {
        public const string AppName = "Mini load NG";
        public const string Version = "V1.1";

        /// <summary>
        /// Builds the shared title from the name and version, for example "Mini load NG V1.1 by
        /// BelbeVo".
        /// </summary>
        public static string AppTitle => $"{AppName} {Version} by BelbeVo";

        public static string GetWindowTitle(string windowName)
        {
            return $"{windowName}: {AppTitle}";
        }
    }
}
