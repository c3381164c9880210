using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using SyvoRix.CodeSMART.Package;
using Microsoft.VisualStudio.Shell;


namespace SyvoRix.CodeSMART.Features.ProFind.UI.Results
{
    #region ToolPane Class                                                   

    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    /// </summary>
    /// <remarks>
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    /// <para>
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </para>
    /// </remarks>
    [Guid("47BD0BAB-752A-47c0-A976-F2B50878E422")]
    sealed class Pane : ToolWindowPane
    {
        #region Ctor                                                         

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public Pane()
            : base(null)
        {
            // Set the window title
            this.Caption = "SuperFind Results";
            // Set the tool bar
            this.ToolBar = new CommandID(ViewGuids.FirstGuid, 5920);
            // Constructing the control reads PF_MaxTabCount to fix its number of result tabs, so
            // the user settings must be loadable when this pane is built.
            this.Content = new ToolWindow();
        }

        #endregion Ctor                                                      

        #region Methods                                                      

        /// <summary>
        /// Null whenever the owning package is not a CSPackage, so callers must check before use.
        /// </summary>
        private CSPackage ThisPackage
        {
            get { return Package as CSPackage; }
        }

        #endregion Methods                                                   

        #region Overidden Implementation                                     

        /// <summary>
        /// Called when the toolWindow.Show method has been called (Or when the window is initialized through a persistence file).
        /// </summary>
        public override void OnToolWindowCreated()
        {
            // Only defers to the base; keep this call first if pane setup is added here.
            base.OnToolWindowCreated();
        }
        #endregion Overidden Implementation                                  
    }
    #endregion ToolPane Class                                                
}
