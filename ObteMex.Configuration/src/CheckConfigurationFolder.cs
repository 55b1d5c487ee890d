using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ObteMex.Configuration
{
    /// <summary>
    /// Builds every shared path as common data folder, then Var.UsersPublicFolder, then
    /// Var.EplanVersion, so changing Var.EplanVersion moves settings, logs and translations
    /// together.
    /// </summary>
    public static class CheckConfigurationFolder
    {
        /// <summary>
        /// The result code is ignored, so a failed lookup leaves the buffer empty rather than
        /// throwing.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags,
            [Out] StringBuilder pszPath);
        
        /// <summary>
        /// Return PathToLocalConfig
        /// </summary>
        /// <returns></returns>
        public static string GetPathToLocalConfig()
        {
            // Var.EplanVersion falls back to Var.EplanDefaultVersion when unset, so this path
            // never has an empty version segment.
            return Path.Combine(GetCommonApplicationDataFolder(), 
                Var.UsersPublicFolder, 
                Var.EplanVersion, 
                Var.ConfigsFolder, 
                Var.LocalConfigName);
        }

        /// <summary>
        /// Return path to application log file (ObteMex.log) to mode ProgramData folder
        /// </summary>
        /// <returns></returns>
        public static string GetPathToLogFile()
        {
            return Path.Combine(GetCommonApplicationDataFolder(), 
                Var.UsersPublicFolder, 
                Var.EplanVersion, 
                Var.LogFolder, 
                Var.LogFileName);
        }

        /// <summary>
        /// Return path to translations file of the application to mode ProgramDats folder
        /// </summary>
        /// <returns></returns>
        public static string GetPathToTranslationsFile()
        {
            return Path.Combine(GetCommonApplicationDataFolder(), 
                Var.UsersPublicFolder, 
                Var.EplanVersion, 
                Var.TranslationsFolder, 
                Var.TranslationsFileName);
        }
        

        /// <summary>
        /// Returns path to folder used by obtemex
        /// </summary>
        /// <returns></returns>
        public static string GetPathToPublicFolder()
        {
            // Parent of the config, log and translation folders built by the other getters.
            return Path.Combine(GetCommonApplicationDataFolder(), Var.UsersPublicFolder, Var.EplanVersion);
        }
        
        /// <summary>
        /// Returns proper path in all systems
        /// </summary>
        /// <returns></returns>
        public static string GetCommonApplicationDataFolder()
        {
            string path;

            // Picks the base folder by OS version: version 5 with minor above 0 and any unlisted
            // version use CommonApplicationData, while 6.x and 10.x use the parent of the public
            // documents folder.
            int nMajorVersion = Environment.OSVersion.Version.Major;
            int nMinorVersion = Environment.OSVersion.Version.Minor;

            //Windows XP
            if (nMajorVersion == 5 && nMinorVersion > 0)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            //Windows Vista
            else if (nMajorVersion ==6 && nMinorVersion == 0)
            {
                // Vista, 7 and 10 take the same branch; they are kept apart only by version
                // checks.
                path = GetCommonDocumentsParent();
            }
            //Windows 7
            else if (nMajorVersion == 6 && nMinorVersion > 0)
            {
                path = GetCommonDocumentsParent();
            }
            //Windows 10
            else if (nMajorVersion == 10 && nMinorVersion >= 0)
            {
                path = GetCommonDocumentsParent();
            }
            // other versions
            else
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }

            // May be empty when the public documents lookup fails, and Path.Combine then yields a
            // relative path.
            return path;
        }
        
        /// <summary>
        /// Method help to get public documents folder
        /// </summary>
        /// <returns></returns>
        private static string GetCommonDocumentsFolder()
        {
            // CSIDL value for the shared documents folder.
            int csidlCommonDocuments = 46;

            // 260 characters is the classic MAX_PATH size the shell call writes into.
            var pszPath = new StringBuilder(260);
            
            SHGetFolderPath(IntPtr.Zero, csidlCommonDocuments, IntPtr.Zero, 0, pszPath);

            return pszPath.ToString();
        }

        /// <summary>
        /// Method help to get path to public documents folder
        /// e.g. public documents folder -> "C:/Users/Public/Public Documents" -> return -> "C:/Users/Public"
        /// </summary>
        /// <returns></returns>
        private static string GetCommonDocumentsParent()
        {
            // GetParent returns null for a root path; an empty folder string makes it throw
            // instead.
            DirectoryInfo dirInfo = Directory.GetParent(GetCommonDocumentsFolder());
            
            if (dirInfo != null)
            {
                return dirInfo.FullName;
            }

            // An empty result makes later Path.Combine calls produce paths relative to the working
            // directory.
            return "";
        }
    }
}
