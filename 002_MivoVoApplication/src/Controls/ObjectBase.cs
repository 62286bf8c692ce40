/*
 * Shared base for the search controls. On the first display it asks the controller for rows whose
 * value contains the object id and binds the resulting DataTable to the list. A right-click on a
 * row builds a context menu from the ActionInfo entries for that row. Choosing an entry asks the
 * controller to open the matching business control. Hiding the control raises ControlInfoClosed.
 * Errors in these handlers are written to the log and not rethrown.
 */
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class ObjectBase: ControlBase, IControlInfo
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public event ControlInfoUpdatedHandler ControlInfoUpdated;

        public event ControlInfoClosedHandler ControlInfoClosed;

        /// <summary>
        /// The id is the search text. It is set only by the full constructor and stays null in the
        /// shorter ones.
        /// </summary>
        readonly private string _objectId = null;
        private string _objectName = null;
        private string _objectType = null;
        private string _translatedObjectType = null;
        private string _queryName = null;

        /// <summary>
        /// Lets the query run only once per instance. Later displays reuse the rows already loaded.
        /// </summary>
        bool _firstLoad = true;

        public ObjectBase():
            base()
        {
            InitializeComponent();
        }

        public ObjectBase(string objectType):
            base()
        {
            InitializeComponent();
            _objectType = objectType;
        }

        public ObjectBase(string objectType,
                           string translatedObjectType,
                           string objectId,
                           string title,
                           string queryName,
                           DataRepositoryController controller,
                           Panel parentPanel,
                           string otherParams = null)
                           : base(controller, parentPanel)
        {
            InitializeComponent();

            _objectId = objectId;
            _objectName = _objectId;
            _objectType = objectType;
            _translatedObjectType = translatedObjectType;
            _queryName = queryName;

            lTitle.Text = title;

            // If otherParams holds any non-blank text, the name comes from the text box as it
            // stands at construction, before ShowControl puts the id there.
            if (!String.IsNullOrWhiteSpace(otherParams))
            {
                _objectName = $"{txtEntityName.Text}";
            }
        }


        public string ObjectName
        {
            get { return _objectName; }
        }

        public string ObjectType
        {
            get { return _objectType; }
        }

        public string TranslatedObjectType
        {
            get { return _translatedObjectType; }
        }

        public string Parameters
        {
            // Always null. This control exposes no parameters through IControlInfo.
            get { return null; }
        }

        public string Stub
        {
            // Joins the id and the displayed text with "||". For id "123" with "123" shown, the
            // result is "123||123".
            get { return $"{_objectId}||{txtEntityName.Text}"; }
        }

        public string BusinessControlType
        {
            get { return _objectType; }
        }


        public override void ShowControl()
        {
            try
            {
                base.ShowControl();
                lTitle.Focus();
                // The flag is cleared before the query runs. If the query throws, the list stays
                // empty on later displays and the query is not retried.
                if (_firstLoad)
                {
                    _firstLoad = false;
                    lInfo.Visible = true;

                    try
                    {
                        txtEntityName.Text = _objectId;

                        // The id is wrapped in % on both sides, a contains-pattern. For id "123"
                        // the pattern is "%123%".
                        DataTable dataTable = Controller.DoQuery(_objectType, _queryName, $"%{_objectId}%", false);
                        dlvEntities.DataSource = dataTable;
                        // Copies each DataTable column name into the header of the list column at
                        // the same index.
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                            dlvEntities.Columns[i].Text = dataTable.Columns[i].ColumnName;
                        // Any "Akcje" column is removed from the list view only, not from the
                        // DataTable.
                        if (dlvEntities.Columns.ContainsKey("Akcje"))
                            dlvEntities.Columns.RemoveByKey("Akcje");
                        dlvEntities.AutoResizeColumns();
                    }
                    finally
                    {
                        // Hides the "please wait" label even when the query fails. The exception
                        // then reaches the outer catch and is logged.
                        lInfo.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        protected override void HideControl()
        {
            try
            {
                base.HideControl();
                // The event is raised only after the base class has hidden the control. With no
                // subscribers, nothing is raised.
                if (ControlInfoClosed != null)
                    ControlInfoClosed(this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Obsługa kliknięcia w menu kontekstowe
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsOnClick(object sender, EventArgs e)
        {
            try
            {
                // Items without an ActionInfo in Tag are ignored, so a click on them does nothing.
                ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
                if (toolStripMenuItem == null || toolStripMenuItem.Tag == null)
                    return;
                ActionInfo actionInfo = toolStripMenuItem.Tag as ActionInfo;
                if (actionInfo == null)
                    return;
                Controller.ShowBusinessControl(actionInfo.ObjectName, actionInfo.Id);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        private void dlvEntities_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A menu is built only for a right-click on a selected row that is backed by a
                // DataRowView.
                if (e.Button != MouseButtons.Right)
                    return;
                if (dlvEntities.SelectedItem == null)
                    return;
                DataRowView dataRowView = dlvEntities.SelectedItem.RowObject as DataRowView;
                if (dataRowView == null)
                    return;
                // Clears the previous menu so that items from an earlier right-click do not pile
                // up.
                cmsActions.Items.Clear();
                var actions = ActionInfo.GetActionInfos(dataRowView, _objectType);
                if (actions != null)
                {
                    // Sorts the entries by Title with the default string comparer. Each item keeps
                    // its ActionInfo in Tag for cmsOnClick.
                    actions = actions.OrderBy(actionInfo => actionInfo.Title).ToList();
                    foreach (ActionInfo actionInfo in actions)
                    {
                        ToolStripItem toolStripItem = cmsActions.Items.Add(actionInfo.Title);
                        toolStripItem.Tag = actionInfo;
                        toolStripItem.Click += cmsOnClick;
                    }
                }
                // The menu opens at the click point even when no actions were added.
                cmsActions.Show(sender as Control, e.Location);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }}
}
