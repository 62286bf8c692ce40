// Stand-in for ObjectListView's ToolTipShowingEventArgs (BrightIdeasSoftware): the cell under the
// mouse, and the tool-tip the handler asks for (no Text, no tool-tip).
using System;

namespace BrightIdeasSoftware
{
    public class ToolTipShowingEventArgs : EventArgs
    {
        public OLVListItem Item { get; internal set; }

        public OLVColumn Column { get; internal set; }

        public int ColumnIndex { get; internal set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public bool IsBalloon { get; set; }

        /// <summary>
        /// Milliseconds the tool-tip stays up.
        /// </summary>
        public int AutoPopDelay { get; set; }
    }
}
