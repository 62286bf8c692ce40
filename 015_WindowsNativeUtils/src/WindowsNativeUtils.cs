/*
 * Writes and removes per-user Windows registry entries that register a PDF handler and add
 * cascading Explorer context menus for PDF and Office file types, with the first command-line
 * argument choosing the action. The second argument names a JSON file, which LoadRegistryOptions
 * turns into a RegistryOptions; its names and paths feed the values that are written. Install
 * commands write the handler keys for one Windows generation, then build the menus through
 * AddObvabexMenu and AddSubmenu. Delete commands remove the same keys through DeleteRegistryKey
 * and DeleteRegistryValue. All paths sit under HKEY_CURRENT_USER and are built from the constants
 * in Keys and Submenu.
 */
using System;
using System.IO;
using System.Json;
using Microsoft.Win32;

namespace WindowsNativeUtils
{
    /// <summary>
    /// Settings read from the JSON options file; each field except fileExtension comes from a JSON
    /// key of the same name, while LoadRegistryOptions sets fileExtension to "pdf".
    /// </summary>
    public class RegistryOptions
    {
        public string appName;
        public string appDescription;
        public string defaultIconPath;
        public string executablePath;
        public string fileExtension;
        /// <summary>
        /// Folder holding the menu icon files; AddSubmenu appends a backslash and the icon file
        /// name, so a trailing backslash here gives a doubled separator.
        /// </summary>
        public string iconsPath;
    }

    /// <summary>
    /// Key paths relative to HKEY_CURRENT_USER; Registry.CurrentUser methods take them as they are,
    /// while Registry.SetValue needs userRoot prepended because it expects a full key name that
    /// starts with a root name.
    /// </summary>
    static class Keys
    {
        /// <summary>
        /// The trailing backslash lets the relative paths be appended directly.
        /// </summary>
        public const String userRoot = "HKEY_CURRENT_USER\\";

        public const String appName = "Obvabex";

        /// <summary>
        /// ProgID key; deleting its tree also removes DefaultIcon and shell, and OpenWithProgids
        /// links to it only when the JSON appName equals this constant.
        /// </summary>
        public const String classKey = "Software\\Classes\\" + appName;
        public const String defaultIconKey = classKey + "\\DefaultIcon";
        public const String shellKey = classKey + "\\shell";
    }

    /// <summary>
    /// Each path is the parent key of one extension's cascading menu under SystemFileAssociations,
    /// which Explorer reads regardless of which program owns that extension.
    /// </summary>
    static class Submenu
    {
        /// <summary>
        /// A single-entry PDF menu item, removed before the PDF menu is built and again on
        /// uninstall so it does not sit beside the cascading menu.
        /// </summary>
        public const String compressWithObvabex = "Software\\Classes\\SystemFileAssociations\\.pdf\\shell\\Compress with Obvabex";

        public const String pdf = "Software\\Classes\\SystemFileAssociations\\.pdf\\shell\\" + Keys.appName;
        public const String doc = "Software\\Classes\\SystemFileAssociations\\.doc\\shell\\" + Keys.appName;
        public const String docx = "Software\\Classes\\SystemFileAssociations\\.docx\\shell\\" + Keys.appName;
        public const String xls = "Software\\Classes\\SystemFileAssociations\\.xls\\shell\\" + Keys.appName;
        public const String xlsx = "Software\\Classes\\SystemFileAssociations\\.xlsx\\shell\\" + Keys.appName;
        public const String ppt = "Software\\Classes\\SystemFileAssociations\\.ppt\\shell\\" + Keys.appName;
        public const String pptx = "Software\\Classes\\SystemFileAssociations\\.pptx\\shell\\" + Keys.appName;
    }

    class Program
    {
        /// <summary>
        /// The OpenSubKey check exists because DeleteSubKeyTree throws when the subkey is missing;
        /// when the subkey exists, its whole tree is removed.
        /// </summary>
        static void DeleteRegistryKey(RegistryKey key, string subKey)
        {
            if (key.OpenSubKey(subKey) != null)
            {
                key.DeleteSubKeyTree(subKey);
            }
        }

        /// <summary>
        /// The key is opened writable because deleting a value needs write access; a missing key is
        /// skipped, and passing false to DeleteValue makes a missing value a no-op rather than an
        /// exception.
        /// </summary>
        static void DeleteRegistryValue(RegistryKey key, string subKey, string value)
        {
            RegistryKey subKeyHandle = key.OpenSubKey(subKey, true);
            if (subKeyHandle != null)
            {
                subKeyHandle.DeleteValue(value, false);
            }
        }

        /// <summary>
        /// Writes one menu entry under menuKey\shell\subKey, e.g. Submenu.pdf with "01_compress"
        /// gives
        /// HKEY_CURRENT_USER\Software\Classes\SystemFileAssociations\.pdf\shell\Obvabex\shell\01_compress,
        /// whose command subkey holds the command line.
        /// </summary>
        static void AddSubmenu(RegistryOptions options, string menuKey, string subKey, string name, string intent, string icon)
        {
            string shellKey = Keys.userRoot + menuKey + @"\shell\" + subKey;
            string commandKey = shellKey + @"\command";

            // The icon path is wrapped in quotes, e.g. iconsPath "C:\icons" and
            // "obvabex-merge.ico" give "\"C:\icons\obvabex-merge.ico\"".
            Registry.SetValue(shellKey, "Icon", "\"" + options.iconsPath + "\\" + icon + "\"", RegistryValueKind.String);
            Registry.SetValue(shellKey, "MUIVerb", name, RegistryValueKind.String);

            // An empty or null intent produces a plain open command with no --intent flag and no
            // MultiSelectModel value.
            if (string.IsNullOrEmpty(intent))
            {
                // An empty value name writes the key's default value (Mono rejects null), which holds the command line;
                // "%1" is quoted so a file path with spaces arrives as one argument.
                Registry.SetValue(commandKey, "", "\"" + options.executablePath + "\" \"%1\"", RegistryValueKind.String);
            }
            else
            {
                Registry.SetValue(shellKey, "MultiSelectModel", "PLAYER", RegistryValueKind.String);
                // For intent "entry:merge" this writes "<executablePath>" --intent "entry:merge"
                // "%1".
                Registry.SetValue(commandKey, "", "\"" + options.executablePath + "\" --intent \"" + intent + "\" \"%1\"", RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Writes the parent entry; the empty SubCommands value makes Explorer build the submenu
        /// from the shell subkeys that AddSubmenu writes beneath menuKey.
        /// </summary>
        static void AddObvabexMenu(RegistryOptions options, string menuKey)
        {
            Registry.SetValue(Keys.userRoot + menuKey, "Icon", "\"" + options.executablePath + "\"", RegistryValueKind.String);
            Registry.SetValue(Keys.userRoot + menuKey, "MUIVerb", "Obvabex", RegistryValueKind.String);
            Registry.SetValue(Keys.userRoot + menuKey, "SubCommands", "", RegistryValueKind.String);
            Registry.SetValue(Keys.userRoot + menuKey, "MultiSelectModel", "PLAYER", RegistryValueKind.String);
        }

        /// <summary>
        /// Removes the single-entry item first, then writes the parent and seven entries; the
        /// numeric key prefixes sort 01 to 50, and "50_Open" has an empty intent, so it runs the
        /// executable with only the file path.
        /// </summary>
        static void AddAllPDFSubmenus(RegistryOptions options)
        {
            DeleteRegistryKey(Registry.CurrentUser, Submenu.compressWithObvabex);

            AddObvabexMenu(options, Submenu.pdf);
            AddSubmenu(options, Submenu.pdf, "01_compress", "Compress", "entry:compress", "obvabex-compress.ico");
            AddSubmenu(options, Submenu.pdf, "02_toOffice", "Convert to Office", "entry:convert_to_office", "obvabex-pdf-to-office.ico");
            AddSubmenu(options, Submenu.pdf, "03_toImage", "Convert to Image", "entry:convert_to_image", "obvabex-pdf-to-image.ico");
            AddSubmenu(options, Submenu.pdf, "04_Merge", "Merge", "entry:merge", "obvabex-merge.ico");
            AddSubmenu(options, Submenu.pdf, "08_Protect", "Protect", "entry:protect", "obvabex-protect.ico");
            AddSubmenu(options, Submenu.pdf, "09_Unlock", "Unlock", "entry:unlock", "obvabex-unlock.ico");
            AddSubmenu(options, Submenu.pdf, "50_Open", "Open in new window", "", "obvabex-reader.ico");
        }

        /// <summary>
        /// Each of the six Office extensions gets its own parent plus one Convert to PDF entry with
        /// the same intent and icon.
        /// </summary>
        static void AddAllOfficeSubmenus(RegistryOptions options)
        {
            AddObvabexMenu(options, Submenu.doc);
            AddSubmenu(options, Submenu.doc, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");

            AddObvabexMenu(options, Submenu.docx);
            AddSubmenu(options, Submenu.docx, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");

            AddObvabexMenu(options, Submenu.xls);
            AddSubmenu(options, Submenu.xls, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");

            AddObvabexMenu(options, Submenu.xlsx);
            AddSubmenu(options, Submenu.xlsx, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");

            AddObvabexMenu(options, Submenu.ppt);
            AddSubmenu(options, Submenu.ppt, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");

            AddObvabexMenu(options, Submenu.pptx);
            AddSubmenu(options, Submenu.pptx, "01_fromOffice", "Convert to PDF", "entry:convert_from_office", "obvabex-office-to-pdf.ico");
        }

        /// <summary>
        /// Deleting each parent tree also removes every entry written under it, and missing keys
        /// are skipped, so running this twice is harmless.
        /// </summary>
        static void DeleteAllSubmenus()
        {
            DeleteRegistryKey(Registry.CurrentUser, Submenu.compressWithObvabex);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.pdf);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.doc);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.docx);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.xls);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.xlsx);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.ppt);
            DeleteRegistryKey(Registry.CurrentUser, Submenu.pptx);
        }

        /// <summary>
        /// Reads the whole file and expects a JSON object holding appName, appDescription,
        /// defaultIconPath, executablePath and iconsPath; an empty path makes the StreamReader
        /// constructor throw.
        /// </summary>
        static RegistryOptions LoadRegistryOptions(string filePath)
        {
            using (StreamReader r = new StreamReader(filePath))
            {
                string json = r.ReadToEnd();
                JsonObject value = JsonValue.Parse(json) as JsonObject;

                // Each JsonValue is converted implicitly to string.
                return new RegistryOptions
                {
                    appName = value["appName"],
                    appDescription = value["appDescription"],
                    defaultIconPath = value["defaultIconPath"],
                    executablePath = value["executablePath"],
                    fileExtension = "pdf",
                    iconsPath = value["iconsPath"],
                };
            }
        }

        /// <summary>
        /// Each command is tested with its own if, but only one can equal args[0]; no arguments or
        /// an unknown command does nothing.
        /// </summary>
        static void Main(string[] args)
        {
            string command = "";

            if (args.Length > 0)
            {
                command = args[0];
            }

            // Windows 7 install: ProgID icon and open command, a PDF OpenWithProgids entry, then
            // both menu sets.
            if (command == "registry-windows7")
            {
                string optionsFilePath = "";

                if (args.Length > 1)
                {
                    optionsFilePath = args[1];
                }

                RegistryOptions options = LoadRegistryOptions(optionsFilePath);
                string subKey = @"Software\Classes\" + Keys.appName + @"\shell\open";
                string commandKey = subKey + @"\command";
                string extensionKey = @"Software\Classes\." + options.fileExtension + @"\OpenWithProgids";

                Registry.SetValue(Keys.userRoot + Keys.defaultIconKey, "", options.defaultIconPath, RegistryValueKind.String);
                // The value name is the app name and its data is empty, which lists the app in the
                // PDF Open With choices.
                Registry.SetValue(Keys.userRoot + extensionKey, options.appName, "", RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + subKey, "FriendlyAppName", options.appName, RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + commandKey, "", "\"" + options.executablePath + "\" \"%1\"", RegistryValueKind.String);

                AddAllPDFSubmenus(options);
                AddAllOfficeSubmenus(options);
            }

            // Undoes the Windows 7 install: menus, the ProgID tree, then the OpenWithProgids
            // value.
            if (command == "delete-registry-windows7")
            {
                string optionsFilePath = "";

                if (args.Length > 1)
                {
                    optionsFilePath = args[1];
                }

                RegistryOptions options = LoadRegistryOptions(optionsFilePath);
                string extensionKey = @"Software\Classes\." + options.fileExtension + @"\OpenWithProgids";

                DeleteAllSubmenus();
                DeleteRegistryKey(Registry.CurrentUser, Keys.classKey);
                DeleteRegistryValue(Registry.CurrentUser, extensionKey, options.appName);
            }

            // Windows 10 install adds a Capabilities key registered under RegisteredApplications,
            // which lets the app appear among default-app choices, plus the ProgID shell and both
            // menu sets.
            if (command == "registry-windows10")
            {
                string optionsFilePath = "";

                if (args.Length > 1)
                {
                    optionsFilePath = args[1];
                }

                RegistryOptions options = LoadRegistryOptions(optionsFilePath);
                string capabilitiesKey = @"Software\" + options.appName + @"\Capabilities";
                string fileAssociationsKey = @"Software\" + options.appName + @"\Capabilities\FileAssociations";
                // "OpenWithProgIds" differs in case from the Windows 7 branch, but registry key
                // names are case-insensitive, so both name the same key.
                string extensionKey = @"Software\Classes\." + options.fileExtension + @"\OpenWithProgIds";

                Registry.SetValue(Keys.userRoot + capabilitiesKey, "ApplicationName", options.appName, RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + capabilitiesKey, "ApplicationDescription", options.appDescription, RegistryValueKind.String);
                // The data is the relative capabilities path without the root prefix, e.g.
                // "Software\<appName>\Capabilities".
                Registry.SetValue(Keys.userRoot + @"Software\RegisteredApplications", options.appName, capabilitiesKey, RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + Keys.defaultIconKey, "", options.defaultIconPath, RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + extensionKey, options.appName, "", RegistryValueKind.String);
                // Maps ".pdf" to appName under Capabilities\FileAssociations.
                Registry.SetValue(Keys.userRoot + fileAssociationsKey, "." + options.fileExtension, options.appName, RegistryValueKind.String);

                string commandKey = Keys.shellKey + @"\Open" + @"\command";
                // The default value of shell names "Open" as the default verb, matching the Open
                // subkey whose command is written next.
                Registry.SetValue(Keys.userRoot + Keys.shellKey, "", "Open", RegistryValueKind.String);
                Registry.SetValue(Keys.userRoot + commandKey, "", "\"" + options.executablePath + "\" \"%1\"", RegistryValueKind.String);

                AddAllPDFSubmenus(options);
                AddAllOfficeSubmenus(options);
            }

            // Undoes the Windows 10 install; deleting appKey removes Capabilities with its
            // FileAssociations.
            if (command == "delete-registry-windows10")
            {
                string optionsFilePath = "";

                if (args.Length > 1)
                {
                    optionsFilePath = args[1];
                }

                RegistryOptions options = LoadRegistryOptions(optionsFilePath);
                string appKey = @"Software\" + options.appName;
                string extensionKey = @"Software\Classes\." + options.fileExtension + @"\OpenWithProgIds";

                DeleteAllSubmenus();
                DeleteRegistryKey(Registry.CurrentUser, appKey);
                DeleteRegistryKey(Registry.CurrentUser, Keys.classKey);
                DeleteRegistryValue(Registry.CurrentUser, @"Software\RegisteredApplications", options.appName);
                DeleteRegistryValue(Registry.CurrentUser, extensionKey, options.appName);
            }

            if (command == "get-os-bit")
            {
              // Reports the operating system's bitness, so a 32-bit process on 64-bit Windows
              // still prints "x64".
              Console.WriteLine(Environment.Is64BitOperatingSystem ? "x64" : "x86");
            }
        }
    }
}
