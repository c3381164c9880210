/*
 * Hosts the strings review results as a tool window pane. The constructor sets its caption,
 * toolbar command and a new ToolWindow as content. GetCSPackage returns the owning package as
 * CSPackage, or null if it is another type.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using SyvoRix.CodeSMART.Package;
using Microsoft.VisualStudio.Shell;

namespace SyvoRix.CodeSMART.Features.StringsReview.UI.Results
{
  /// <summary>
  ///   This class implements the tool window pane
  /// </summary>
  [Guid("B599F5DE-8AA5-4ea8-80D0-B7A14B5DC1B3")]
  internal sealed class Pane : ToolWindowPane
  {
    private CSPackage GetCSPackage()
    {
      return this.Package as CSPackage;
    }

    #region Construction

    public Pane() : base(null)
    {
      Caption = "Strings Review Results";
      ToolBar = new CommandID(ViewGuids.FirstGuid, 6176);
      Content = new ToolWindow();
    }

    public override void OnToolWindowCreated()
    {
      base.OnToolWindowCreated();
    }

    #endregion Construction
  }
}
