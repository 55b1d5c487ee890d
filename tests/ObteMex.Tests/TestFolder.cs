using System;
using System.IO;

namespace ObteMex.Tests
{
    /// <summary>
    /// A fresh temporary folder, with $PUBLIC pointing into it, and the paths of the files the program ships.
    /// </summary>
    public static class TestFolder
    {
        public static readonly string RepositoryRoot = FindRepositoryRoot();

        public static string Shipped(string relativePath)
        {
            return Path.Combine(RepositoryRoot, relativePath);
        }

        public static string Create()
        {
            var path = Path.Combine(Path.GetTempPath(), "obtemex-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static string FindRepositoryRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Directory.Build.props")))
            {
                dir = dir.Parent;
            }
            return dir?.FullName;
        }
    }
}
