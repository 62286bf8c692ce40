/*
 * Lists the open controls in a single-column list view and keeps it in step with them.
 * RenderControlInfos rebuilds the items from the given list, storing each IControlInfo in its
 * item's Tag and subscribing to its update and close events. An update re-texts the matching
 * items, while a close and a click on an item are passed to the controller. SetActiveControlInfo
 * highlights the item whose Tag is the given object.
 */
using MivoVo.Application.Controllers;
using MivoVo.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    /// <summary>
    /// Lista otwartych kontrolek (przybornik); kliknięcie pozycji pokazuje jej kontrolkę w panelu
    /// akcji, zamknięcie kontrolki usuwa pozycję z listy.
    /// </summary>
    public partial class ControlsContainer : UserControl
    {
        private readonly DataRepositoryController _controller;
        private readonly Panel _panel;

        public ControlsContainer(DataRepositoryController controller, Panel panel)
        {
            InitializeComponent();
            _controller = controller;
            _panel = panel;
        }

        /// <summary>
        /// Adds itself to the panel on each call, filling it.
        /// </summary>
        public void ShowControl()
        {
            Dock = DockStyle.Fill;
            _panel.Controls.Add(this);
        }

        public void RenderControlInfos(DataRepositoryController controller, List<IControlInfo> controlInfos)
        {
            // The whole list is rebuilt on each call; items are matched to controls later only by
            // the reference kept in Tag.
            lvControlInfos.Items.Clear();
            foreach (var controlInfo in controlInfos)
            {
                // Odpięcie przed podpięciem, bo lista jest rysowana wielokrotnie dla tych samych kontrolek.
                controlInfo.ControlInfoUpdated -= ControlInfo_ControlInfoUpdated;
                controlInfo.ControlInfoUpdated += ControlInfo_ControlInfoUpdated;
                controlInfo.ControlInfoClosed -= ControlInfo_ControlInfoClosed;
                controlInfo.ControlInfoClosed += ControlInfo_ControlInfoClosed;

                var item = lvControlInfos.Items.Add(GetText(controlInfo));
                item.Tag = controlInfo;
            }
        }

        /// <summary>
        /// Matches by reference, not by value; every other item is deselected, so an object not in
        /// the list clears the selection.
        /// </summary>
        public void SetActiveControlInfo(IControlInfo controlInfo)
        {
            foreach (ListViewItem item in lvControlInfos.Items)
                item.Selected = item.Tag == controlInfo;
        }

        /// <summary>
        /// With a type "T" and a name "N" the text is "T: N".
        /// </summary>
        private static string GetText(IControlInfo controlInfo)
        {
            // Zapytanie predefiniowane bez parametrów nie ma typu: wtedy sama nazwa.
            return string.IsNullOrEmpty(controlInfo.TranslatedObjectType)
                ? controlInfo.ObjectName
                : $"{controlInfo.TranslatedObjectType}: {controlInfo.ObjectName}";
        }

        private void ControlInfo_ControlInfoUpdated(IControlInfo sender)
        {
            // Every item tagged with the sender is re-texted, not only the first.
            foreach (ListViewItem item in lvControlInfos.Items)
            {
                if (item.Tag == sender)
                    item.Text = GetText(sender);
            }
        }

        private void ControlInfo_ControlInfoClosed(IControlInfo sender)
        {
            _controller.RemoveControlInfo(sender);
        }

        private void lvControlInfos_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected; a click on empty space leaves
            // none and does nothing.
            if (lvControlInfos.SelectedItems.Count == 0)
                return;
            _controller.SetActiveControlInfo(lvControlInfos.SelectedItems[0].Tag as IControlInfo);
        }
    }
}
