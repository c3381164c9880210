using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.CodeMap;
using SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results;

/// <summary>
/// Hosts the Code Flow Explorer tool window and registers its commands.
/// </summary>
internal sealed class CodeFlowExplorerMenu : ToolMenuHost {
   private ToolWindow toolWindow;
   private SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results.Pane pane;
   private ObservableCollection<CodeBlockItem> items;
   private List<CodeBlockItem> itemList;
   public CodeFlowExplorerMenu() : base("Code Flow Explorer", null, null) {
   }
   protected override void Initialize() {
      // Define tool window commands
      this.GetCommands().Add(new ToolWindowActivator(this));
      this.GetCommands().Add(new GrammarParseCommand(this));
      this.GetCommands().Add(new ClearResultsCommand(this));
      this.GetCommands().Add(new FilterCommand(this));
      this.GetCommands().Add(new CollapsibleTreeView(this));
      // Code statistics (16385): like the parse command, it analyses code with Roslyn.
      this.GetCommands().Add(new OpenDialogCommand());
   }

   /// <summary>
   /// This property returns the ToolWindow object managed by this host.
   /// </summary>
   internal ToolWindow GetToolWindow() {
      return toolWindow;
   }

   /// <summary>
   /// This property returns the visual studio's window pane object. 
   /// </summary>
   internal SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results.Pane GetPane() {
      // The pane is fetched lazily from the package, which creates it on first use. If the lookup
      // throws, the error is logged and null is returned, so the next call tries again.
      if (pane == null) {
         try {
            pane = PackageServices.GetPackage().FindToolWindow<SyvoRix.CodeSMART.Features.CodeFlowExplorer.UI.Results.Pane>();
         } catch (Exception ex) {
            DebugLog.LogException(ex);
         }
      }
      return pane;
   }

   /// <summary>
   /// This methods acquires the visual tree to set the ResultsList itemsSource. 
   /// </summary>
   internal void InitializeToolWindow() {
      if (GetPane() == null) {
         return;
      }

      // This runs only until toolWindow is set. If the pane content is not a ToolWindow, the field
      // stays null and a later call retries.
      if (toolWindow == null) {
         toolWindow = this.GetPane().Content as ToolWindow;
         if (toolWindow != null) {
            toolWindow.Initialize();
            // Both lists are created only here, so GetItems and GetItemList return null until the
            // first successful initialization.
            SetItems(new ObservableCollection<CodeBlockItem>());
            SetItemList(new List<CodeBlockItem>());

            try {
               // A binding failure is only logged, and the lists created above are kept.
               toolWindow.resultsTree.ItemsSource = this.GetItems();
            } catch (Exception ex) {
               DebugLog.LogException("ZeusEngine, setting ItemsSource", ex);
            }
         }
      }
   }

   /// <summary>
   /// This property contains the hierarchical list bound to the results tree.
   /// </summary>
   internal ObservableCollection<CodeBlockItem> GetItems() {
      return items;
   }

   /// <summary>
   /// This property contains the hierarchical list bound to the results tree.
   /// </summary>
   private void SetItems(ObservableCollection<CodeBlockItem> value) {
      items = value;
   }

   /// <summary>
   /// This property is the CodeFlow flat (not hierarchical) list.
   /// </summary>
   internal List<CodeBlockItem> GetItemList() {
      return itemList;
   }

   /// <summary>
   /// This property is the CodeFlow flat (not hierarchical) list.
   /// </summary>
   private void SetItemList(List<CodeBlockItem> value) {
      itemList = value;
   }

   /// <summary>
   /// From CodeFlow list, find the method name span location that contains the caret buffer pos.
   /// </summary>
   private CodeBlockItem _getLocationProfileAtCaretPos(Microsoft.VisualStudio.Text.SnapshotPoint caretBufferPos, Microsoft.VisualStudio.Text.Editor.IWpfTextView textView) {
      // This relies on the flat list being ordered by position. It returns the first non-root item
      // that starts at or before the caret when the next entry starts after it. For example, with
      // items at 10 and 40 and the caret at 25, it returns the item at 10. The last item matches
      // any caret at or after its start. A caret before every item gives null.
      for (int i = 0; i < this.GetItemList().Count; i++) {
         CodeBlockItem item = this.GetItemList()[i];
         if (!item.IsMethodNameAtRoot) {
            // Locations are mapped to the current snapshot, so edits made after the list was built
            // are taken into account.
            Microsoft.VisualStudio.Text.SnapshotPoint point = item.Location.GetPoint(textView.TextBuffer.CurrentSnapshot);
            if (point.Position <= caretBufferPos.Position) {
               if (i < this.GetItemList().Count - 1) {
                  if (this.GetItemList()[i + 1].Location.GetPoint(textView.TextBuffer.CurrentSnapshot).Position > caretBufferPos.Position) {
                     return item;
                  }
               } else {
                  return item;
               }
            }
         }
      }
      return null;
   }
}
