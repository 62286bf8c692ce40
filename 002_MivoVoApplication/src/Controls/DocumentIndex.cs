/*
 * Fills a drop-down list with a placeholder string followed by one wrapper per NKW or KRS
 * document, and reports the index of the chosen document. Value is null while the placeholder is
 * chosen, and each later change of choice raises IndexChanged with that value.
 */
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Models.Nkw;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    /// <summary>
    /// Wybór indeksu dokumentu, na dzień którego pokazywane są wpisy; pierwsza pozycja (bez
    /// indeksu) pokazuje wszystkie wpisy.
    /// </summary>
    public partial class DocumentIndex : UserControl
    {
        private const string AllEntries = "(wszystkie wpisy)";

        public event IndexChangedHandler IndexChanged;

        public DocumentIndex()
        {
            InitializeComponent();
        }

        public int? Value
        {
            get
            {
                // The placeholder is a plain string, so the cast gives null and Value is null.
                var item = cbIndex.SelectedItem as DocumentIndexItem;
                return item?.Index;
            }
        }

        public void SetDocuments(NkwDocumentItem[] documents)
        {
            SetItems(documents.Select(d => new DocumentIndexItem(d)).ToArray());
        }

        public void SetDocuments(KrsDocumentItem[] documents)
        {
            SetItems(documents.Select(d => new DocumentIndexItem(d)).ToArray());
        }

        private void SetItems(object[] items)
        {
            // Detached while refilling so that clearing and resetting to the placeholder raise no
            // IndexChanged.
            cbIndex.SelectedIndexChanged -= cbIndex_SelectedIndexChanged;
            cbIndex.Items.Clear();
            cbIndex.Items.Add(AllEntries);
            cbIndex.Items.AddRange(items);
            cbIndex.SelectedIndex = 0;
            cbIndex.SelectedIndexChanged += cbIndex_SelectedIndexChanged;
        }

        private void cbIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised only when there are subscribers.
            if (IndexChanged != null)
                IndexChanged(Value);
        }
    }
}
