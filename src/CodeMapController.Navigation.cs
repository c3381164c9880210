using System;
using App.CodeMap;

/// <summary>
/// The controller's navigation part: going to an item (click, double-click, Enter, the Go To
/// entries), the document's local history, and the editing commands on the code of an item
/// (select, rename, cut, copy, delete, drag to move).
/// </summary>
internal sealed partial class CodeMapController
{
    private HistoryManager history;

    partial void AttachNavigation()
    {
        this.margin.ItemStateChanged += this.OnItemStateChanged;
        this.margin.ItemMoved += this.OnItemMoved;
    }

    /// <summary>
    /// The history is kept in the project data after each change, so a rebuilt tree takes it back
    /// from there.
    /// </summary>
    partial void OnItemsRebuilt()
    {
        this.history = new HistoryManager(this.synchronizer, this.GetProjectItem(), this.margin.MainTree, this.textView);
    }

    private ScrollMapMargin GetScrollMap()
    {
        ScrollMapMargin scrollMap = null;
        this.textView.Properties.TryGetProperty("CS14ScrollMapMargin", out scrollMap);
        return scrollMap;
    }

    /// <summary>
    /// Goes to the item's start (or end) and records it in the history; the usage levels follow
    /// and the new usage count is stored.
    /// </summary>
    private bool Navigate(CodeMapItem item, bool toEnd, bool fromMap)
    {
        bool done = CodeMapNavigation.NavigateToItem(item, toEnd, this.textView, this.history, this.outliningSync, this.GetScrollMap(), this.margin, this.textSearchService, this.language, fromMap);
        if (done)
        {
            this.usageCalculator.StartUpdateThread(item);
            this.SaveItemData();
        }
        return done;
    }

    private void OnItemStateChanged(object sender, App.CodeMap.CodeMapMargin.ItemStateChangedEventArgs e)
    {
        try
        {
            this.Navigate(e.GetItem(), false, e.GetFlag());
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    private void OnItemMoved(object sender, App.CodeMap.CodeMapMargin.ItemMovedEventArgs e)
    {
        try
        {
            string result;
            if (!CodeMapNavigation.MoveItem(e.GetFromItem(), e.GetToItem(), e.GetInsertBefore(), this.outliningSync, this.editorOperations, this.textView, true, out result))
            {
                this.ShowResult(result);
            }
        }
        catch (Exception ex)
        {
            DebugLog.LogException(ex);
        }
    }

    partial void ExecuteNavigationCommand(PopupCommand command, CodeMapItem item, ref bool handled)
    {
        string result = string.Empty;
        handled = true;
        switch (command)
        {
            case PopupCommand.GoToDefinition:
                this.Navigate(item, false, true);
                break;

            case PopupCommand.GoToEnd:
                this.Navigate(item, true, true);
                break;

            case PopupCommand.SelectInCode:
                CodeMapNavigation.SelectItem(item, this.outliningSync, this.editorOperations, this.textView);
                break;

            case PopupCommand.Rename:
                // The editor's own rename runs on the member's name, where navigation leaves the
                // caret.
                if (this.Navigate(item, false, false))
                {
                    PackageServices.GetDte().ExecuteCommand("Refactor.Rename", string.Empty);
                }
                break;

            case PopupCommand.Cut:
                if (!CodeMapNavigation.CutItem(item, this.items, this.outliningSync, this.editorOperations, this.textView, false, out result))
                {
                    this.ShowResult(result);
                }
                break;

            case PopupCommand.Copy:
                if (!CodeMapNavigation.CopyItem(item, this.outliningSync, this.editorOperations, this.textView, true, out result))
                {
                    this.ShowResult(result);
                }
                break;

            case PopupCommand.Delete:
                if (!CodeMapNavigation.RemoveItem(item, this.items, this.outliningSync, this.editorOperations, this.textView, out result))
                {
                    this.ShowResult(result);
                }
                break;

            case PopupCommand.ClearHistory:
                if (this.history != null)
                {
                    this.history.ClearHistoryLevels();
                }
                CodeMapNavigation.ClearHistoryHighlight(this.textView);
                break;

            default:
                handled = false;
                break;
        }
    }

    private void ShowResult(string result)
    {
        if (!string.IsNullOrEmpty(result))
        {
            this.margin.ShowMessage(result, MessageKind.Problem);
        }
    }
}
