using MivoVo.Application.Controllers;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    /// <summary>
    /// Podstawa kontrolek biznesowych: kontrolka jest pokazywana w panelu akcji okna głównego,
    /// a przycisk zamknięcia usuwa ją z panelu (HideControl).
    /// </summary>
    public partial class ControlBase : UserControl
    {
        protected DataRepositoryController Controller { get; }
        protected Panel ParentPanel { get; }

        public ControlBase()
        {
            InitializeComponent();
        }

        public ControlBase(DataRepositoryController controller, Panel parentPanel)
        {
            InitializeComponent();
            Controller = controller;
            ParentPanel = parentPanel;
        }

        public virtual void ShowControl()
        {
            if (ParentPanel == null)
                return;
            if (!ParentPanel.Controls.Contains(this))
            {
                // Mono nie układa ukrytych kontrolek potomnych (np. btnActions zapytania przed pierwszym wynikiem):
                // te zakotwiczone do prawej zachowują odstęp od prawej krawędzi, tak jak w .NET.
                var hiddenRight = Controls.Cast<Control>().Where(c => !c.Visible && (c.Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == AnchorStyles.Right)
                    .ToDictionary(c => c, c => Width - c.Left);
                Dock = DockStyle.Fill;
                ParentPanel.Controls.Add(this);
                foreach (var control in hiddenRight)
                    control.Key.Left = Width - control.Value;
            }
            Visible = true;
            BringToFront();
            // Przycisk leży w górnym rogu, który kontrolki podklas zostawiają pusty (obok kolumny btnActions),
            // ale tylko nad ich panelami (np. pParameters zapytania) daje się kliknąć: Mono układa je nad nim.
            btnClose.BringToFront();
        }

        /// <summary>
        /// Mono skaluje kontrolkę przy każdym InitializeComponent w łańcuchu dziedziczenia (ObjectBase i jej
        /// podklasy ustawiają AutoScaleDimensions), a podklasa przedtem przywraca projektowy rozmiar samej
        /// kontrolki; ponowne skalowanie potomnych wypchnęłoby je poza jej prawą krawędź (kotwice zachowałyby
        /// ten nadmiar po Dock = Fill), więc potomne skalujemy tylko raz, tak jak .NET.
        /// </summary>
        private int _scaleCount;

        protected override bool ScaleChildren => _scaleCount < 2;

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            _scaleCount++;
            base.ScaleControl(factor, specified);
        }

        protected virtual void HideControl()
        {
            if (ParentPanel != null)
                ParentPanel.Controls.Remove(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HideControl();
        }
    }
}
