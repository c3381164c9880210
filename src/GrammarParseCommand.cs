/*
 * Parses the method at the editor caret with a grammar engine and shows the result as an outline
 * tree in the owner's tool window. GetMethod first checks the IDE state and finds the method. A
 * Visual Basic or C# builder is then picked; it names the grammar file, supplies the method's text
 * and sets the start symbol. Existing items are collapsed, and any root entry with the same ID is
 * replaced by a new expanded entry. That entry is filled with the parse tree's nodes, or with one
 * error child, and on success the owner's flat item list is rebuilt depth-first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using App.CodeMap;
using EnvDTE;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Programmar;
using Document = EnvDTE.Document;

sealed class GrammarParseCommand : OwnedStateControl
{
    const string VisualBasicLanguageId = EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB;
    const string CSharpLanguageId = EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp;

    /// <summary>
    /// Registers command id 12544 with the owning menu.
    /// </summary>
    public GrammarParseCommand(CodeFlowExplorerMenu owner) : base(owner, 12544, false)
    {
    }

    protected override void ExecuteCommand(EventArgs e)
    {
        base.ExecuteCommand(e);

        try             
        {
            ElementPart type;

            string langId;
            IWpfTextView txtView;
            int carPos;

            string path;
            string   str;
            int      idx;

            // A null result means the user was already shown a message, or that the element found
            // is not a function; either way the command stops.
            var methodAtCaret = GetMethod(out type, out langId, out txtView, out carPos);
            if (methodAtCaret == null)
                return;
  
            // txtView can be null here, because GetMethod ignores failures when it looks up the
            // view.
            Owner().GetToolWindow().textView                = txtView;
            Pgmr        grammarEngine = new PgmrClass();
            OutlineNodeBuilder outlineBuilder = null;   
               
            // GetMethod returns null for any other language, so outlineBuilder is always set once this point
            // is reached.
            if ( langId == VisualBasicLanguageId )
                outlineBuilder = new VbBlockSyntaxMapper();
            else if ( langId == CSharpLanguageId )
                outlineBuilder = new CSharpOutlineProvider();
  
            outlineBuilder.Initialize(methodAtCaret, grammarEngine, Owner().GetItems(), txtView, carPos);

            // The builder's GetNodeLabel value is the grammar file name inside the Grammars folder
            // beside the assembly.
            path = GetPath() + outlineBuilder.GetNodeLabel();
            
            if ( !System.IO.File.Exists( path ) )
            {
                CodeFlowMessageBox.ShowMessageWithIcon(string.Format("{0} {1}", "Missing grammar file:", path), MessageBoxImage.Hand);
                return;
            }
            
            grammarEngine.SetGrammar(path);
               
            str = outlineBuilder.GetFunctionLabel(methodAtCaret);
            grammarEngine.SetInputString(str);

            // The start symbol is looked up by the name the builder returns from GetDetailText.
            grammarEngine.SetStartSymbol( grammarEngine.GetSymbolID(outlineBuilder.GetDetailText()) );

            grammarEngine.Parse();

            // Every existing entry is collapsed, so only the new entry, added expanded, stays
            // open.
            foreach (CodeBlockItem item2 in Owner().GetItems())
            {
                item2.IsExpanded = false;
            }

            string proc = string.Empty;
            switch (type)
            {
                case ElementPart.Function:
                    try
                    {
                        // The name is stripped from the parameter-type prototype, so an overload
                        // such as Foo(int, string) yields "(int, string)". A prototype failure
                        // leaves proc empty.
                        proc = methodAtCaret.get_Prototype((int)vsCMPrototype.vsCMPrototypeParamTypes).Replace(methodAtCaret.Name, "");
                    }
                    catch
                    {
                    }

                    break;
                case ElementPart.Getter:
                    proc = " [getter]";
                    break;
                case ElementPart.Setter:
                    proc = " [setter]";
                    break;
            }

            string sig = null;
            switch (type)
            {
                case ElementPart.Function:
                    try
                    {
                        // The type prototype is cut just after the type. For example,
                        // "System.String Foo" becomes "System.String ". If the name is at index 0
                        // or absent, sig is left whole.
                        sig = methodAtCaret.get_Prototype((int)vsCMPrototype.vsCMPrototypeType);
                    }
                    catch
                    {
                    }

                    if (sig != null)
                    {
                        idx = sig.IndexOf(" " + methodAtCaret.Name, StringComparison.Ordinal);
                        if (idx > 0)
                            sig = sig.Substring(0, idx + 1);
                    }

                    break;
                case ElementPart.Getter:
                case ElementPart.Setter:
                    // Accessors take their type from the enclosing property. If the parent is not
                    // a property, sig stays null and becomes empty.
                    CodeProperty cp = methodAtCaret.Parent as CodeProperty;
                    if (cp != null)
                    {
                        try
                        {
                            sig = cp.get_Prototype((int)vsCMPrototype.vsCMPrototypeType);
                        }
                        catch
                        {
                        }

                        if (sig != null)
                        {
                            idx = sig.IndexOf(" " + cp.Name, StringComparison.Ordinal);
                            if (idx > 0)
                                sig = sig.Substring(0, idx + 1);
                        }
                    }
                    break;
            }

            if (sig == null)
                sig = string.Empty;
            else
            {
                // Keeps only the text after the last dot, e.g. "String " from "System.String ". A
                // trailing dot leaves sig unchanged.
                idx = sig.LastIndexOf(".");
                if (idx >= 0 && sig.Length > idx + 1)
                    sig = sig.Substring(idx + 1);
            }

            // The parameter list or accessor suffix in the ID keeps overloads, getters and setters
            // apart.
            string id = methodAtCaret.FullName + proc;

            // Only the first entry with this ID is removed. The loop ends right away, so the
            // changed list is not enumerated again.
            foreach ( CodeBlockItem item in Owner().GetItems() )
            {
                if ( item.ID == id )
                {
                    Owner().GetItems().Remove( item );
                    break;
                }
            }
                
            CodeBlockItem elem = new CodeBlockItem(methodAtCaret.Name, proc, (ITrackingPoint)null);
            elem.MinOpacity = 1;
            elem.IsMethodNameAtRoot = true;
            elem.ImageSource = @"..\..\..\Graphics\CodeElements\" + (type == ElementPart.Function ? "method" : "property") + "~vs11L.ico";
            elem.IsExpanded = true;
            elem.ID = id;
            elem.AdditionalInfo2 = sig;
            Owner().GetItems().Add(elem);

            // On parse errors, only the first error's description is shown, and the flat item list
            // is not rebuilt.
            if (grammarEngine.GetNumErrors() == 0)
            {
                outlineBuilder.AddNodeItems(grammarEngine.GetRoot(), elem);

                Owner().GetItemList().Clear();
                FlattenParseTree(Owner().GetItems());
            }
            else
            {
                CodeBlockItem elem2 = new CodeBlockItem(("Error: " + grammarEngine.GetErrorDescription(0)));
                elem2.ParentItem = elem;
                elem.Items.Add(elem2);
            }

            PackageServices.RefreshCommands();
        }
        catch ( Exception ex )
        {
            DebugLog.LogException( ex );
        }
    }

    string GetPath()
    {
        // Adds a trailing backslash when it is missing, so "Grammars\" is joined correctly.
        string p_Path = System.IO.Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location );
        if ( !p_Path.EndsWith("\\") )
            p_Path += "\\";   
        return  p_Path + @"Grammars\";
    }
 
    /// <summary>
    /// Adds each item before its children, giving a depth-first, pre-order list.
    /// </summary>
    void FlattenParseTree(IEnumerable<CodeBlockItem> rootList)
    {
        foreach (CodeBlockItem item1 in rootList)
        {
            Owner().GetItemList().Add(item1);
            FlattenParseTree(item1.Items);
        }
    }

    /// <summary>
    /// Checks, in this order: an open project, an active document, a document window, a C# or VB
    /// code model, and a code element at the selection. Each failed check shows a message and
    /// returns null. DTE exceptions are swallowed, so they end in the same messages.
    /// </summary>
    CodeFunction GetMethod(out ElementPart type, out string langId, out IWpfTextView txtView, out int carPos)
    {
        type = ElementPart.Function;
        carPos = 0;
        txtView = null;
        langId = null;

        int projCount = 0;
        try
        {
            projCount = PackageServices.GetDte().Solution.Projects.Count;
        }
        catch
        {
        }
        if (projCount == 0)
        {
            CodeFlowMessageBox.ShowMessage("No project currently open - cannot use this tool.");
            return null;
        }

        Document doc = null;
        try
        {
            doc = PackageServices.GetDte().ActiveDocument;
        }
        catch
        {
        }
        if (doc == null)
        {
            CodeFlowMessageBox.ShowMessage(
                "The requested operation can only be performed on a Visual Basic or C# document.\n\nPlease make sure that a Visual Basic or C# document window is active and then try again.");
            return null;
        }

        EnvDTE.Window win = null;
        try
        {
            win = doc.ActiveWindow;
        }
        catch
        {
        }
        if (win == null || win.Type != vsWindowType.vsWindowTypeDocument)
        {
            CodeFlowMessageBox.ShowMessage(
                "The requested operation can only be performed on a Visual Basic or C# document.\n\nPlease make sure that a Visual Basic or C# document window is active and then try again.");
            return null;
        }

        langId = string.Empty;
        try
        {
            langId = doc.ProjectItem.ContainingProject.CodeModel.Language;
        }
        catch
        {
        }
        if (langId.Length == 0 || (!langId.Equals(CSharpLanguageId) && !langId.Equals(VisualBasicLanguageId)))
        {
            CodeFlowMessageBox.ShowMessage(
                "The requested operation can only be performed on a Visual Basic or C# document.\n\nPlease make sure that a Visual Basic or C# document window is active and then try again.");
            return null;
        }

        CodeElement funcEle = CodeElementFinder.FindElementAtSelection(doc, out type);
        if (funcEle == null)
        {
            CodeFlowMessageBox.ShowMessage("The requested operation can only be performed on methods.");
            return null;
        }

        try
        {
            txtView = TextViewHelpers.GetWpfTextViewForItem(funcEle.ProjectItem);
        }
        catch
        {
        }

        // carPos holds the element's start line, not the caret position.
        carPos = funcEle.StartPoint.Line;

        // An element that is not a CodeFunction gives null with no message.
        return funcEle as CodeFunction;
    }
}
