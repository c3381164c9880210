/*
 * Base view model for one search-result line. It holds the matched text, up to two context lines
 * above and below with their line numbers, visibility flags, link flags to neighbouring results,
 * the runs for the match and the package. Each property setter stores its value and raises
 * PropertyChanged with a name string, even when the value has not changed. The visibility flags
 * are derived from ShowContext and from which context lines are null, through UpdateContextFlags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

using System.Windows.Documents;

using SyvoRix.CodeSMART.Package;

abstract class SearchResultBase : ResultItemBase
{
    /// <summary>
    /// Context lines are stored after ExpandTabs, while LineTextMatch is stored unchanged.
    /// MatchRuns starts as an empty list, and Package is read once from PackageServices.
    /// ShowContext is written straight to its field, and the HasContext flags stay false until
    /// UpdateContextFlags runs.
    /// </summary>
    public SearchResultBase(string lineTextMatch, String contextLineAbove,
        String contextLineAbove2, String contextLineBelow, String contextLineBelow2, 
        Boolean showContext) 
    {
        this.LineTextMatch = lineTextMatch;
        this.MatchRuns = new List<Run>();
        this.Package = PackageServices.GetPackage();
        this.ContextLineAbove = SpanExtensions.ExpandTabs(contextLineAbove);
        this.ContextLineAbove2 = SpanExtensions.ExpandTabs(contextLineAbove2);
        this.ContextLineBelow = SpanExtensions.ExpandTabs(contextLineBelow);
        this.ContextLineBelow2 = SpanExtensions.ExpandTabs(contextLineBelow2);
        this.m_ShowContext = showContext;
    }

    #region Properties

        long m_CallHighlightNow = 0;
        public long CallHighlightNow
        {
            get { return m_CallHighlightNow; }
            set
            {
                m_CallHighlightNow = value;
                // Each notification string must equal its property name exactly. A mismatch leaves
                // bindings to that property stale without any error.
                RaisePropertyChanged("CallHighlightNow");
            }
        }
    
        /// <summary>
        /// Backs ContextLineAbove2. The field and property names order their parts differently.
        /// </summary>
        string m_ContextLine2Above = string.Empty;
        public string ContextLineAbove2
        {
            get { return m_ContextLine2Above; }
            set 
            { 
                m_ContextLine2Above = value;
                RaisePropertyChanged("ContextLineAbove2");
            }
        }

        string m_ContextLine1Above = string.Empty;
        public string ContextLineAbove
        {
            get { return m_ContextLine1Above; }
            set 
            { 
                m_ContextLine1Above = value;
                RaisePropertyChanged("ContextLineAbove");
            }
        }

        string m_ContextLine1Below = string.Empty;
        public string ContextLineBelow
        {
            get { return m_ContextLine1Below; }
            set 
            { 
                m_ContextLine1Below = value;
                RaisePropertyChanged("ContextLineBelow");
            }
        }

        string m_ContextLine2Below = string.Empty;
        public string ContextLineBelow2
        {
            get { return m_ContextLine2Below; }
            set
            {
                m_ContextLine2Below = value;
                RaisePropertyChanged("ContextLineBelow2");
            }
        }

        /// <summary>
        /// Changing this does not update the HasContext flags by itself, so UpdateContextFlags must
        /// be called after it.
        /// </summary>
        Boolean m_ShowContext = false;
        public Boolean ShowContext
        {
            get { return m_ShowContext; }
            set 
            { 
                m_ShowContext = value;
                RaisePropertyChanged("ShowContext");
            }
        }
                
        /// <summary>
        /// These four flags are meant to be set by UpdateContextFlags and start false, so no
        /// context shows until it runs.
        /// </summary>
        Boolean m_HasContextAbove2 = false;
        public Boolean HasContextLineAbove2
        {
            get { return m_HasContextAbove2; }
            set 
            { 
                m_HasContextAbove2 = value;
                RaisePropertyChanged("HasContextLineAbove2");
            }
        }
 
        Boolean m_HasContextAbove1 = false;
        public Boolean HasContextLineAbove
        {
            get { return m_HasContextAbove1; }
            set 
            { 
                m_HasContextAbove1 = value;
                RaisePropertyChanged("HasContextLineAbove");
            }
        }

        Boolean m_HasContextBelow1 = false;
        public Boolean HasContextLineBelow
        {
            get { return m_HasContextBelow1; }
            set 
            { 
                m_HasContextBelow1 = value;
                RaisePropertyChanged("HasContextLineBelow");
            }
        }

        Boolean m_HasContextBelow2 = false;
        public Boolean HasContextLineBelow2
        {
            get { return m_HasContextBelow2; }
            set
            {
                m_HasContextBelow2 = value;
                RaisePropertyChanged("HasContextLineBelow2");
            }
        }
                
        /// <summary>
        /// The context line numbers start at 0, and nothing in this class sets them.
        /// </summary>
        int m_ContextLineNumberAbove2 = 0;
        public int ContextLineNumberAbove2
        {
            get { return m_ContextLineNumberAbove2; }
            set 
            { 
                m_ContextLineNumberAbove2 = value;
                RaisePropertyChanged("ContextLineNumberAbove2");
            }
        }

        int m_ContextLineNumberAbove1 = 0;
        public int ContextLineNumberAbove
        {
            get { return m_ContextLineNumberAbove1; }
            set 
            { 
                m_ContextLineNumberAbove1 = value;
                RaisePropertyChanged("ContextLineNumberAbove");
            }
        }

        int m_ContextLineNumberBelow1 = 0;
        public int ContextLineNumberBelow
        {
            get { return m_ContextLineNumberBelow1; }
            set 
            { 
                m_ContextLineNumberBelow1 = value;
                RaisePropertyChanged("ContextLineNumberBelow");
            }
        }

        int m_ContextLineNumberBelow2 = 0;
        public int ContextLineNumberBelow2
        {
            get { return m_ContextLineNumberBelow2; }
            set
            {
                m_ContextLineNumberBelow2 = value;
                RaisePropertyChanged("ContextLineNumberBelow2");
            }
        }
                 		
        /// <summary>
        /// The link flags only store and notify, and nothing here sets them from neighbouring
        /// results.
        /// </summary>
        Boolean m_IsLinkedWithResultAbove = false;
        public Boolean IsLinkedWithResultAbove
        {
            get { return m_IsLinkedWithResultAbove; }
            set 
            { 
                m_IsLinkedWithResultAbove = value;
                RaisePropertyChanged("IsLinkedWithResultAbove");
            }
        }
        
        Boolean m_IsLinkedWithResultBelow = false;
        public Boolean IsLinkedWithResultBelow
        {
            get { return m_IsLinkedWithResultBelow; }
            set 
            { 
                m_IsLinkedWithResultBelow = value;
                RaisePropertyChanged("IsLinkedWithResultBelow");
            }
        }

        private string m_LineTextMatch = string.Empty;
        public string LineTextMatch
        {
            get { return this.m_LineTextMatch; }
            set
            {
                this.m_LineTextMatch = value;
                RaisePropertyChanged("LineTextMatch");
            }
        }

        #region F1

        int m_MatchLineNumber = 0;
        public int MatchLineNumber
        {
            get { return m_MatchLineNumber; }
            set
            {
                m_MatchLineNumber = value;
                RaisePropertyChanged("MatchLineNumber");
            }
        }

        /// <summary>
        /// Only replacing the whole list notifies. Adding to or removing from the current list
        /// raises nothing.
        /// </summary>
        List<Run> m_MatchRuns;
        public List<Run> MatchRuns
        {
            get { return m_MatchRuns; }
            set 
            { 
                m_MatchRuns = value; 
                RaisePropertyChanged("MatchRuns"); 
            }
        }

        /// <summary>
        /// Filled from PackageServices.GetPackage in the constructor and replaceable afterwards.
        /// </summary>
        private CSPackage m_Package;
        public CSPackage Package
        {
            get
            {
                return this.m_Package;
            }
            set
            {
                this.m_Package = value;
                RaisePropertyChanged("Package");
            }
        }

        #endregion
    #endregion

	/// <summary>
	/// Each flag is true only when ShowContext is on and the matching line is not null. An empty
	/// string still counts as present. For example, with ShowContext on and only ContextLineAbove2
	/// null, HasContextLineAbove2 is false and the other three are true, and with ShowContext off
	/// all four are false.
	/// </summary>
	internal void UpdateContextFlags()
	{
		HasContextLineAbove2 = ShowContext && ContextLineAbove2 != null;
		HasContextLineAbove = ShowContext && ContextLineAbove != null;
		HasContextLineBelow = ShowContext && ContextLineBelow != null;
		HasContextLineBelow2 = ShowContext && ContextLineBelow2 != null;
	}
}
