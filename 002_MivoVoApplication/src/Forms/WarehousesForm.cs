using MivoVo.Utils;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application
{
    /// <summary>
    /// Wybór składu projektu: istniejący skład z listy albo nazwa nowego, który zostanie założony.
    /// </summary>
    public partial class WarehousesForm : Form
    {
        public WarehousesForm(DataRepositoryMode mode)
        {
            InitializeComponent();
            if (mode == DataRepositoryMode.OfflineDemo || mode == DataRepositoryMode.OnlineDemo)
                Text += " (wersja demonstracyjna)";

            // Składy projektów leżą w folderze Projekty programu jako pliki <nazwa>.sqlite; _template
            // jest wzorcem nowych składów.
            var directory = new DirectoryInfo(ApplicationLocationProvider.GetSubDirectoryPath("Projekty"));
            if (directory.Exists)
            {
                cbProjectName.Items.AddRange(directory.GetFiles("*.sqlite")
                    .Select(f => Path.GetFileNameWithoutExtension(f.Name))
                    .Where(n => !n.Equals("_template"))
                    .OrderBy(n => n)
                    .ToArray());
            }
        }

        public string ProjectName
        {
            get { return cbProjectName.Text.Trim(); }
        }
    }
}
