// ConfigStorage with the registry storage, run in tests/ConfigStorageApp (its entry assembly declares
// storages "main" and "second"); values are fresh GUIDs so earlier runs cannot satisfy a test.
using System;
using System.Diagnostics;
using System.IO;
using FSLib.Windows.Config;
using Microsoft.Win32;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class ConfigStorageTests
    {
        [Fact]
        public void WrittenValuesAreReadBackInANewProcess()
        {
            // Both values are written by one process and read by another, so a match can only come
            // from storage that outlived the writer.
            string root = Guid.NewGuid().ToString(), child = Guid.NewGuid().ToString();

            // Each "open" and "sub" prints the storage path and then "new" or "again": within one
            // process the first open of a path reports "new" and a later open of the same path
            // reports "again". The second "open main" checks that the "ui" child is found again
            // under the reopened key.
            Assert.Equal(new[] {
                "CurrentUser/FSLibTests/Main new", "CurrentUser/FSLibTests/Main/ui new",
                "CurrentUser/FSLibTests/Main again", "CurrentUser/FSLibTests/Main/ui again" },
                Run("open", "main", "set", "k", root, "sub", "ui", "set", "k", child, "open", "main", "sub", "ui"));

            // A fresh process prints "new" again for the same paths, so "new" is tracked per
            // process, not per registry key. Each "get" line follows the path line it was read
            // under.
            Assert.Equal(new[] { "CurrentUser/FSLibTests/Main new", root, "CurrentUser/FSLibTests/Main/ui new", child },
                Run("open", "main", "get", "k", "sub", "ui", "get", "k"));
            // Reads the registry directly: storage "main" lives at Software\FSLibTests\Main under
            // HKCU, and sub "ui" is a child key beneath it.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\FSLibTests\Main\ui"))
            {
                Assert.Equal(child, key.GetValue("k"));
            }
        }

        [Fact]
        public void OpenStorageMatchesNameWithoutCaseAndFallsBackToTheFirst()
        {
            // "SECOND" opens the storage declared as "second", so the name is compared without
            // regard to case; "nosuch" matches nothing and opens Main, the first declared storage.
            Assert.Equal(new[] { "CurrentUser/FSLibTests/Second new", "CurrentUser/FSLibTests/Main new" },
                Run("open", "SECOND", "open", "nosuch"));
        }

        [Fact]
        public void PreventSavingKeepsTheOldValue()
        {
            string old = Guid.NewGuid().ToString();

            // Only two lines come back, so "set" and "prevent" print nothing; after "prevent",
            // setting "p" to "new" leaves the stored value as it was.
            Assert.Equal(new[] { "CurrentUser/FSLibTests/Main new", old },
                Run("open", "main", "set", "p", old, "prevent", "set", "p", "new", "get", "p"));
        }

        [Fact]
        public void OpenStorageWithNoneDeclaredThrows()
        {
            // The entry assembly here is the test runner, which declares no storage.
            InvalidOperationException ex = Assert.Throws<InvalidOperationException>(() => ConfigStorage.OpenStorage("main"));
            // The message is taken from the library's SR resources, so the test follows any change
            // to that text.
            Assert.Equal(SR.ConfigStorage_NoStorageDefined, ex.Message);
        }

        /// <summary>
        /// Arguments are joined with single spaces and are not quoted, so each argument must be one
        /// word with no spaces.
        /// </summary>
        private static string[] Run(params string[] args)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ConfigStorageTests).Assembly.Location), "ConfigStorageApp.exe");
            // The app is started through mono with the quoted full path to the executable that
            // sits beside the test assembly.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit fails the test, and whatever the app wrote to stderr becomes the
                // failure message.
                Assert.True(process.ExitCode == 0, error);
                // Splitting on '\n' and dropping empty entries discards the trailing newline, so
                // the array holds exactly one entry per printed line.
                return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
