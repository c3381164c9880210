/*
 * Puts the Code Flow Explorer results in a Visual Studio tool window. The constructor sets the
 * caption, a toolbar command and a ToolWindow control as the content.
 */
namespace SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results {
    using SyvoRix.CodeSMART.Package;
    using Microsoft.VisualStudio.Shell;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel.Design;

    using Guid = System.Guid;

    [Guid("EB88BBD0-E764-4daf-A146-ACB4BE5B1995")]
    internal sealed class Pane : ToolWindowPane {
        public Pane()
            : base(null) {
            Caption = "Code Flow Explorer";
            ToolBar = new CommandID(ViewGuids.FirstGuid, 5888);

            Content = new ToolWindow();
        }

        private CSPackage BsrGetCsPackage() {
            // Casts the owning package to CSPackage, so any other package type, or no package yet,
            // yields null.
            return Package as CSPackage;
        }

        public override void OnToolWindowCreated() {
            base.OnToolWindowCreated();
        }
    }
}
