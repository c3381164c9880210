/*
 * A scope picker dialog that offers document, project or solution scope and remembers both the
 * last choice and the window position in saved settings. The constructor disables scopes that
 * cannot apply, restores the saved choice and steps it down to the next enabled scope. Both
 * buttons save settings, hide the window and then notify the caller: Find raises the handlers
 * added through AddConfirmedHandler, Cancel those added through AddClosedHandler.
 */
using EnvDTE;
using Microsoft.VisualStudio.PlatformUI;
using System;
using System.Windows;
using System.Windows.Controls;
using StatsSettings = SyvoRix.CodeSMART.Features.Stats.Settings;

namespace App.CodeMap
{
  internal sealed partial class FindScopeDialog : DialogWindow
  {
    private EventHandler<EmptyEventArgs> _Confirmed;
    private EventHandler _Closed;

    public FindScopeDialog()
    {
      InitializeComponent();

      try {
        // A failure to read the active document is treated the same as having no document.
        Document doc = null;
        try { 
          doc = PackageServices.GetDte().ActiveDocument; }
        catch { /* Ignore this. */ }

        if (doc == null) {
          this.DocumentScopeRadio.IsEnabled = false;

          // Only checked when there is no document, so the project scope stays enabled whenever a
          // document is open.
          bool hasSolution = false;
          try {
            hasSolution = (PackageServices.GetDte().ActiveSolutionProjects as Array).Length > 0;
          } catch { /* Ignore this. */ }

          if (!hasSolution) {
            this.ProjectScopeRadio.IsEnabled = false; // Global is the only option.
          }
        }

        // Saved values 0, 1 and 2 select document, project and solution; any other value leaves
        // the XAML defaults.
        switch (StatsSettings.Default.Stats_LastScope) {
          case 0: { this.DocumentScopeRadio.IsChecked = true; break; }
          case 1: { this.ProjectScopeRadio.IsChecked = true; break; }
          case 2: { this.SolutionScopeRadio.IsChecked = true; break; }
        }

        // Global is basically the default for lazy people.
        if ((bool)this.DocumentScopeRadio.IsChecked && !this.DocumentScopeRadio.IsEnabled) {
          // These two checks must run in this order so a choice can fall through twice: saved 0
          // with no document and no projects moves to project, then to solution.
          this.ProjectScopeRadio.IsChecked = true;
        }
        if ((bool)this.ProjectScopeRadio.IsChecked && !this.ProjectScopeRadio.IsEnabled) {
          this.SolutionScopeRadio.IsChecked = true;
        }

        // The saved position is applied only when neither coordinate equals -1000; otherwise the
        // window keeps its XAML startup location.
        if (StatsSettings.Default.Stats_DialogX != -1000 && StatsSettings.Default.Stats_DialogY != -1000) {
          this.WindowStartupLocation = WindowStartupLocation.Manual;
          this.Left = StatsSettings.Default.Stats_DialogX;
          this.Top = StatsSettings.Default.Stats_DialogY;
        }

        this.OkButton.Focus();
      } catch (Exception ex) { DebugLog.LogException(ex); }
    }

    public void AddConfirmedHandler(EventHandler<EmptyEventArgs> handler)
    {
      this._Confirmed = (EventHandler<EmptyEventArgs>)Delegate.Combine(this._Confirmed, handler);
    }

    public void RemoveConfirmedHandler(EventHandler<EmptyEventArgs> handler)
    {
      this._Confirmed = (EventHandler<EmptyEventArgs>)Delegate.Remove(this._Confirmed, handler);
    }

    public void AddClosedHandler(EventHandler handler)
    {
      this._Closed = (EventHandler)Delegate.Combine(this._Closed, handler);
    }

    public void RemoveClosedHandler(EventHandler handler)
    {
      this._Closed = (EventHandler)Delegate.Remove(this._Closed, handler);
    }

    private void FindButton_Click(object sender, RoutedEventArgs e)
    {
      try {
        // Stored with the same 0, 1, 2 mapping the constructor reads; anything not document or
        // project counts as solution.
        StatsSettings.Default.Stats_LastScope = (this.DocumentScopeRadio.IsChecked == true) ? 0 : (this.ProjectScopeRadio.IsChecked == true) ? 1 : 2;
        StatsSettings.Default.Stats_DialogX = this.Left;
        StatsSettings.Default.Stats_DialogY = this.Top;
        StatsSettings.Default.Save();
      } catch (Exception ex) { DebugLog.LogException(ex); }

      // Hide keeps the window object alive. The save and the hide are wrapped separately, so a
      // failure in either still lets the confirmation go out.
      try { this.Hide(); }
      catch (Exception ex) { DebugLog.LogException(ex); }

      RaiseConfirmed();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      try {
        StatsSettings.Default.Stats_DialogX = this.Left;
        StatsSettings.Default.Stats_DialogY = this.Top;
        StatsSettings.Default.Save();
      } catch (Exception ex) { DebugLog.LogException(ex); }

      try { this.Hide(); }
      catch (Exception ex) { DebugLog.LogException(ex); }

      // Cancel saves the position but not the scope choice.
      RaiseClosed();
    }

    protected void RaiseConfirmed()
    {
      // Handlers are called synchronously, after the window is already hidden.
      if (_Confirmed != null)
        _Confirmed(this, new EmptyEventArgs());
    }

    protected void RaiseClosed()
    {
      if (_Closed != null)
        _Closed(this, new EventArgs());
    }
  }
}
