/*
 * Runs the WindowsNativeUtils program with an options file and checks the per-user registry
 * entries it writes and deletes, in both the Windows 10 and the Windows 7 layout, plus its bitness
 * output. WriteOptions writes the application name, description and icon and executable paths as
 * JSON into the temp folder, and returns the path passed to each command. Value reads straight
 * from HKEY_CURRENT_USER and returns null when the key or value is missing, which the deletion
 * checks rely on.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace MivoVo.Tests.Programs
{
    public class WindowsNativeUtilsTests
    {
        private const string Program = "WindowsNativeUtils.Program";

        private static string WriteOptions()
        {
            string path = Path.Combine(Path.GetTempPath(), "options.json");
            File.WriteAllText(path, "{\"appName\":\"Obvabex\",\"appDescription\":\"Czytnik\",\"defaultIconPath\":\"/opt/obvabex/app.ico\","
                + "\"executablePath\":\"/opt/obvabex/app.exe\",\"iconsPath\":\"/opt/obvabex/icons\"}");
            return path;
        }

        private static object Value(string key, string name)
        {
            return Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\" + key, name, null);
        }

        [Fact]
        public void Windows10RegistrationIsWrittenAndDeleted()
        {
            string options = WriteOptions();
            ProgramRunner.Run(Program, "registry-windows10", options);

            Assert.Equal("Obvabex", Value("Software\\Obvabex\\Capabilities", "ApplicationName"));
            Assert.Equal("Software\\Obvabex\\Capabilities", Value("Software\\RegisteredApplications", "Obvabex"));
            // An empty value name reads the key's default value.
            Assert.Equal("Open", Value("Software\\Classes\\Obvabex\\shell", ""));
            // The merge entry puts its intent arguments before the quoted %1 file placeholder.
            Assert.Equal("\"/opt/obvabex/app.exe\" --intent \"entry:merge\" \"%1\"",
                Value("Software\\Classes\\SystemFileAssociations\\.pdf\\shell\\Obvabex\\shell\\04_Merge\\command", ""));

            ProgramRunner.Run(Program, "delete-registry-windows10", options);
            // Deletion removes whole subtrees, so opening the application's key and its .pdf shell
            // key both give null.
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Obvabex"));
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\SystemFileAssociations\\.pdf\\shell\\Obvabex"));
            Assert.Null(Value("Software\\RegisteredApplications", "Obvabex"));
        }

        [Fact]
        public void Windows7RegistrationIsWrittenAndDeleted()
        {
            string options = WriteOptions();
            ProgramRunner.Run(Program, "registry-windows7", options);

            Assert.Equal("\"/opt/obvabex/app.exe\" \"%1\"", Value("Software\\Classes\\Obvabex\\shell\\open\\command", ""));
            // The program's name is listed under .pdf OpenWithProgids with an empty string as its
            // value.
            Assert.Equal("", Value("Software\\Classes\\.pdf\\OpenWithProgids", "Obvabex"));

            ProgramRunner.Run(Program, "delete-registry-windows7", options);
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes\\Obvabex"));
            Assert.Null(Value("Software\\Classes\\.pdf\\OpenWithProgids", "Obvabex"));
        }

        [Fact]
        public void OsBitIsPrintedAndUnknownCommandDoesNothing()
        {
            // Trim drops the line ending that follows the printed bitness.
            Assert.Equal(System.Environment.Is64BitOperatingSystem ? "x64" : "x86", ProgramRunner.Run(Program, "get-os-bit").Trim());
            // An unknown command prints nothing at all, not even a newline.
            Assert.Equal("", ProgramRunner.Run(Program, "install-everything"));
        }
    }
}
