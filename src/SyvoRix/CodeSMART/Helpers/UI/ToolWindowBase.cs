using System;
using System.Windows.Controls;
using App.CodeMap;

namespace SyvoRix.CodeSMART.Helpers.UI
{
    /// <summary>
    /// Base of the results tool windows: holds the result sets (one tree per set), the current set
    /// and the number of sets in use, and forwards the shell's window activation while connected.
    /// </summary>
    public class ToolWindowBase : UserControl
    {
        private readonly int maxResultSetCount;
        private ScrollableTreeView[] resultSets;
        private int currentIndex;
        private int selectedIndex;
        private EnvDTE.WindowEvents windowEvents;

        public ToolWindowBase(int maxSets)
        {
            maxResultSetCount = maxSets;
        }

        /// <summary>
        /// Called once the derived window has created its result sets; it starts listening to
        /// window activation.
        /// </summary>
        internal virtual void Initialize()
        {
            ConnectWindowEvents();
        }

        /// <summary>
        /// Called while connected whenever the shell activates a window.
        /// </summary>
        protected virtual void ShellWindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
        {
        }

        internal void ConnectWindowEvents()
        {
            if (windowEvents != null)
                return;
            try
            {
                // The events object is kept in a field: the COM event source stops raising once
                // it is collected.
                windowEvents = PackageServices.GetDte().Events.get_WindowEvents(null);
                windowEvents.WindowActivated += OnWindowActivated;
            }
            catch (Exception ex)
            {
                windowEvents = null;
                DebugLog.LogException(ex);
            }
        }

        internal void DisconnectWindowEvents()
        {
            if (windowEvents == null)
                return;
            try
            {
                windowEvents.WindowActivated -= OnWindowActivated;
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
            windowEvents = null;
        }

        private void OnWindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
        {
            try
            {
                if (gotFocus != null)
                    ShellWindowActivated(gotFocus, lostFocus);
            }
            catch (Exception ex)
            {
                DebugLog.LogException(ex);
            }
        }

        internal int GetMaxResultSetCount()
        {
            return maxResultSetCount;
        }

        internal ScrollableTreeView[] GetResultSets()
        {
            return resultSets;
        }

        internal void SetResultSets(ScrollableTreeView[] value)
        {
            resultSets = value;
        }

        /// <summary>
        /// Index of the result set shown.
        /// </summary>
        internal int GetCurrentIndex()
        {
            return currentIndex;
        }

        internal void SetCurrentIndex(int value)
        {
            currentIndex = value;
        }

        /// <summary>
        /// Number of result sets in use (tabs offered), at least one.
        /// </summary>
        internal int GetSelectedIndex()
        {
            return selectedIndex;
        }

        internal void SetSelectedIndex(int value)
        {
            selectedIndex = value;
        }

        internal ScrollableTreeView GetCurrentResultSet()
        {
            if (resultSets == null || currentIndex < 0 || currentIndex >= resultSets.Length)
                return null;
            return resultSets[currentIndex];
        }

        internal void ScrollViewerSaveOffsets()
        {
            if (GetCurrentResultSet() != null)
                GetCurrentResultSet().SaveScrollOffsets();
        }

        internal void ScrollToLastSavedOffsets()
        {
            if (GetCurrentResultSet() != null)
                GetCurrentResultSet().RestoreScrollOffsets();
        }

        internal void ScrollToTop()
        {
            if (GetCurrentResultSet() != null)
                GetCurrentResultSet().ScrollContentToTop();
        }

        internal void ScrollToBottom()
        {
            if (GetCurrentResultSet() != null)
                GetCurrentResultSet().ScrollContentToBottom();
        }
    }
}
