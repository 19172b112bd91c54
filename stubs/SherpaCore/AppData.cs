// Stand-in for the outside SherpaCore library: the application's data folder on this machine.
namespace SherpaCore
{
    public static class AppData
    {
        /// <summary>
        /// The per-user data folder of the application; it is created when missing.
        /// </summary>
        public static string DefaultFolder
            => Directory.CreateDirectory(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "BluePrismCnv")).FullName;
    }
}
