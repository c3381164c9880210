/*
 * Visual Basic rules for building an outline of code blocks from a parsed node tree.
 * IsNodeIncluded names the grammar symbols treated as structure, and GetDetailText picks the
 * declaration symbol for the current codeFunction. AddNodeItem walks the tree from a node and
 * turns each recognized symbol into a CodeBlockItem labeled with its VB keyword and the text of
 * its first child. The walk recurses into a node's first child under the item just made, then into
 * its next sibling under the same parent. Most closing markers and Catch or Finally parts are
 * attached one level up, to parentItem.ParentItem. GetFunctionLabel and NormalizeText supply
 * source text, with continuation underscores removed.
 */
using System;

using EnvDTE;
using Programmar;
using App.CodeMap;

/// <summary>
/// Per-language details for Visual Basic
/// </summary>
internal sealed class VbBlockSyntaxMapper : OutlineNodeBuilder
{
    public VbBlockSyntaxMapper()
    {
    }

    public override string GetNodeLabel()
    {
        return "VB.GMR";
    }

    /// <summary>
    /// Property accessors map to the get or set declaration symbol. Other functions default to
    /// MethodDeclaration, and constructors are refined by the kind of CodeType the function casts
    /// to.
    /// </summary>
    public override string GetDetailText()
    {
        if (this.codeFunction is CodeProperty)
        {
            if (this.codeFunction.FunctionKind == vsCMFunction.vsCMFunctionPropertyGet)
            {
                return "PropertyGetDeclaration";
            }
            else
            {
                return "PropertySetDeclaration";
            }
        }
        else
        {
            string declarationName = "MethodDeclaration";
            if (this.codeFunction.FunctionKind == vsCMFunction.vsCMFunctionConstructor)
            {
                EnvDTE.CodeType codeType;
                codeType = this.codeFunction as EnvDTE.CodeType;

                // When the cast gives null, the constructor is reported as
                // ConstructorMemberDeclaration. A class or module gives the same, a struct gives
                // SharedConstructorDeclaration, and any other kind keeps MethodDeclaration.
                if (codeType == null)
                {
                    declarationName = "ConstructorMemberDeclaration";
                }
                else
                {
                    if ((codeType.Kind == vsCMElement.vsCMElementClass) || (codeType.Kind == vsCMElement.vsCMElementModule))
                    {
                        declarationName = "ConstructorMemberDeclaration";
                    }
                    else if (codeType.Kind == vsCMElement.vsCMElementStruct)
                    {
                        declarationName = "SharedConstructorDeclaration";
                    }
                }
            }

            return declarationName;
        }
    }

    /// <summary>
    /// Returns true only for the symbols in the first group: block and expression wrappers, loop,
    /// If, Select and Case parts, and For statements. Every other symbol, listed below or not,
    /// gives false, so With, Try, Using, End markers and single statements are not treated as
    /// included.
    /// </summary>
    public override bool IsNodeIncluded(string symbolName)
    {
        bool functionReturnValue = false;
        switch (symbolName)
        {
            case "Block":
            case "FunctionDeclaration":
            case "SubDeclaration":
            case "PropertyGetDeclaration":
            case "PropertySetDeclaration":
            case "BooleanExpression":
            case "DoWhileLoopStatement":
            case "DoUntilLoopStatement":
            case "DoLoopWhileUntilStatement":
            case "EndLoop":
            case "StartDo":
            case "SelectStatement":
            case "CaseStatementList":
            case "CaseStatement":
            case "CaseClauses":
            case "CaseClause":
            case "CaseElseStatement":
            case "IfThenStatement":
            case "ElseStatement":
            case "ElseIfStatement":
            case "LineIfThenStatement":
            case "ForStatement":
            case "ForEachStatement":
                functionReturnValue = true;
                break;
            case "WithStatement":
            case "EndWith":
            case "TryStatement":
            case "CatchStatement":
            case "FinallyStatement":
            case "UsingStatement":
                functionReturnValue = false;
                break;
            case "EndSelect":
            case "EndIf":
            case "EndFor":
            case "EndTry":
            case "EndUsing":
                functionReturnValue = false;
                break;
            case "AssignmentStatement":
                functionReturnValue = false;
                break;
            case "InvocationStatement":
                functionReturnValue = false;
                break;
            case "ReturnStatement":
            case "GotoStatement":
            case "ExitStatement":
            case "StopStatement":
            case "EndStatement":
            case "ContinueStatement":
                functionReturnValue = false;
                break;
            case "LocalDeclarationStatement":
                functionReturnValue = false;
                break;
            case "ThrowStatement":
                functionReturnValue = false;
                break;
            case "AddHandlerStatement":
            case "RemoveHandlerStatement":
                functionReturnValue = false;
                break;
            case "UnstructuredExceptionStatement":
                functionReturnValue = false;
                break;
        }

        return functionReturnValue;
    }

    /// <summary>
    /// Builds the outline item for one node and then continues the walk. A node with children is
    /// labeled from its first child's value, and a leaf is labeled from fixed text or its own
    /// value. The resulting item becomes the parent for the node's children, and the sibling chain
    /// continues under parentItem.
    /// </summary>
    public override void AddNodeItem(int node, string symbolName, CodeBlockItem parentItem)
    {
        CodeBlockItem item = null;
        int parent = 0;
        int childNode = 0;

        parent = this.pgmr.GetParent(node);
        int child = 0;
        string text = null;
        int nextSibling = 0;

        child = this.pgmr.GetChild(node, 0);

        // For nodes with children, text is the value of child 0 and is appended after the keyword
        // prefix. For example, an If whose first child reads x > 0 is labeled from "If " and "x >
        // 0".
        if (this.pgmr.GetNumChildren(node) > 0)
        {
            text = string.Empty;
            text = this.pgmr.GetValue(child);
            switch (symbolName)
            {
                case "CaseStatementList":
                case "CaseClause":
                case "CaseClauses":
                case "MethodDeclaration":
                case "FunctionDeclaration":
                case "SubDeclaration":
                case "PropertyGetDeclaration":
                case "PropertySetDeclaration":
                    // Declarations add no item of their own, so their contents are attached
                    // straight to the existing parent.
                    item = parentItem;
                    break;
                case "IfThenStatement":
                    item = this.AddItem("If ", text, node, parentItem, false, false);
                    item.IsIfBlock = true;
                    break;
                case "LineIfThenStatement":
                    item = this.AddItem("If ", text, node, parentItem, false, false);
                    item.IsIfBlock = true;
                    break;
                case "ElseIfStatement":
                    item = this.AddItem("ElseIf ", text, node, parentItem, false, false);
                    item.IsIfBlock = true;
                    break;
                case "ElseStatement":
                    item = this.AddItem("Else", "", node, parentItem, false, false);
                    item.IsIfBlock = true;
                    break;
                case "DoWhileLoopStatement":
                    item = this.AddItem("Do While ", text, node, parentItem, false, false);
                    item.IsWhileBlock = true;
                    break;
                case "DoUntilLoopStatement":
                    item = this.AddItem("Do Until ", text, node, parentItem, false, false);
                    item.IsWhileBlock = true;
                    break;
                // The Do...Loop While/Until form shows only "Do" here; its condition is shown on
                // the closing Loop item.
                case "DoLoopWhileUntilStatement":
                    item = this.AddItem("Do", node, parentItem, false, false);
                    item.IsWhileBlock = true;
                    break;
                case "ForStatement":
                    string fromValue = string.Empty;
                    string toValue = string.Empty;
                    string stepValue = string.Empty;
                    // Child 3 is either the step value or, when there is no Step clause, the loop
                    // body Block; children 1 and 2 are the start and end values. For example, text
                    // i, 1, 10 and step 2 give "i=1 To 10 Step 2", and without a step the label is
                    // "i=1 To 10".
                    childNode = this.pgmr.GetChild(node, 3);

                    if (this.pgmr.GetSymbolName(this.pgmr.GetNodeSymbolID(childNode)) == "Block")
                    {
                        stepValue = "";
                    }
                    else
                    {
                        stepValue = this.pgmr.GetValue(childNode);
                    }

                    childNode = this.pgmr.GetChild(node, 1);
                    fromValue = this.pgmr.GetValue(childNode);

                    childNode = this.pgmr.GetChild(node, 2);
                    toValue = this.pgmr.GetValue(childNode);
                    string forText = text + "=" + fromValue + " To " + toValue + ((stepValue.Length > 0) ? " Step " + stepValue : "");

                    item = this.AddItem("For ", forText, node, parentItem, false, false);
                    item.IsForBlock = true;
                    break;
                case "ForEachStatement":
                    // For Each joins the loop variable from child 0 with the collection from child
                    // 1, as in "item In list".
                    item = this.AddItem("For Each ", text + " In " + this.pgmr.GetValue(this.pgmr.GetChild(node, 1)), node, parentItem, false, false);
                    item.IsForBlock = true;
                    break;
                case "WithStatement":
                    item = this.AddItem("With ", text, node, parentItem, false, false);
                    break;
                case "UsingStatement":
                    item = this.AddItem("Using ", text, node, parentItem, false, false);
                    break;
                case "SelectStatement":
                    item = this.AddItem("Select Case ", text, node, parentItem, false, true);
                    item.IsSelectBlock = true;
                    break;
                case "CaseStatement":
                    item = this.AddItem("Case ", text, node, parentItem, false, false);
                    break;
                case "CaseElseStatement":
                    item = this.AddItem("Case Else", "", node, parentItem, false, false);
                    break;
                case "TryStatement":
                    item = this.AddItem("Try", "", node, parentItem, false, false);
                    break;
                case "CatchStatement":
                    string catchText = "";
                    // The exception variable is included only when child 0 is an identifier, and
                    // the type only when child 1 is a TypeSpec; a bare Catch gets empty label
                    // text.
                    if (this.pgmr.GetSymbolName(this.pgmr.GetNodeSymbolID(child)) == "vbnet_identifier")
                    {
                        catchText = catchText + text;
                    }

                    childNode = this.pgmr.GetChild(node, 1);
                    if (this.pgmr.GetSymbolName(this.pgmr.GetNodeSymbolID(childNode)) == "TypeSpec")
                    {
                        catchText = catchText + "As " + this.pgmr.GetValue(childNode);
                    }

                    // Catch and Finally are attached to parentItem.ParentItem, one level above the
                    // current parent.
                    item = this.AddItem("Catch ", catchText, node, parentItem.ParentItem, false, false);
                    break;
                case "FinallyStatement":
                    CodeBlockItem finallyParent;
                    finallyParent = parentItem.ParentItem;
                    item = this.AddItem("Finally", "", node, finallyParent, false, false);
                    break;
                case "AssignmentStatement":
                case "InvocationStatement":
                case "ReturnStatement":
                case "GotoStatement":
                case "ExitStatement":
                case "StopStatement":
                case "EndStatement":
                case "ContinueStatement":
                case "LocalDeclarationStatement":
                case "ThrowStatement":
                case "AddHandlerStatement":
                case "RemoveHandlerStatement":
                case "UnstructuredExceptionStatement":
                    // Single statements are labeled with the whole node's value rather than with
                    // the first child's value.
                    string statementText = this.pgmr.GetValue(node);

                    item = this.AddItem(statementText, node, parentItem, false, true);
                    break;
                // Block and BooleanExpression are transparent: their children join the current
                // parent.
                case "Block":
                case "BooleanExpression":
                    item = parentItem;
                    break;
                default:
                    // Any other symbol becomes an item with its own text, except Expression.
                    // Expression leaves item null, so its children are skipped while its siblings
                    // are still walked.
                    if (symbolName != "Expression")
                    {
                        string defaultText = this.pgmr.GetValue(node);

                        item = this.AddItem(defaultText, node, parentItem, false, true);
                    }
                    break;
            }
        }
        else
        {
            // Leaf nodes: Else and Case Else open items with fixed text, End markers close blocks,
            // and a few statements are labeled with their own value. Any symbol not listed adds
            // nothing.
            switch (symbolName)
            {
                case "ElseStatement":
                    item = this.AddItem("Else", "", node, parentItem, false, false);
                    item.IsIfBlock = true;
                    break;
                case "CaseElseStatement":
                    item = this.AddItem("Case Else", "", node, parentItem, false, false);
                    break;
                case "EndLoop":
                    string loopText = string.Empty;
                    // In a Do...Loop While/Until, the condition follows the Loop node as its next
                    // sibling. A node valued Loop followed by a while_expression x < 5 becomes
                    // "Loop While " and "x < 5". The symbol name is lowered before the comparison.
                    if (this.pgmr.GetSymbolName(
                        this.pgmr.GetNodeSymbolID(this.pgmr.GetParent(node))) == "DoLoopWhileUntilStatement"
                        )
                    {
                        childNode = this.pgmr.GetNextSibling(node);
                        switch (this.pgmr.GetSymbolName(this.pgmr.GetNodeSymbolID(childNode)).ToLower())
                        {
                            case "while_expression":
                                item = this.AddItem(this.pgmr.GetValue(node) + " While ", this.pgmr.GetValue(childNode), node, parentItem.ParentItem, false, false);
                                break;
                            case "until_expression":
                                item = this.AddItem(this.pgmr.GetValue(node) + " Until ", this.pgmr.GetValue(childNode), node, parentItem.ParentItem, false, false);
                                break;
                            default:
                                item = this.AddItem(this.pgmr.GetValue(node), node, parentItem.ParentItem, false, true);
                                break;
                        }

                        item.IsWhileBlock = true;
                    }
                    else
                    {
                        // A Loop that closes Do While or Do Until gets the fixed text Loop, since
                        // its condition sits on the opening item.
                        item = this.AddItem("Loop", "", node, parentItem.ParentItem, false, true);
                        item.IsWhileBlock = true;
                    }

                    item = this.AddItem(loopText, node, parentItem.ParentItem, false, false);
                    break;
                case "EndIf":
                    // End If stays under parentItem, while the other End markers go one level up
                    // to parentItem.ParentItem.
                    item = this.AddItem("End If", "", node, parentItem, false, true);
                    item.IsIfBlock = true;
                    break;
                case "EndSelect":
                    item = this.AddItem("End Select", "", node, parentItem.ParentItem, false, true);
                    item.IsSelectBlock = true;
                    break;
                case "EndFor":
                    item = this.AddItem("End For", "", node, parentItem.ParentItem, false, true);
                    item.IsForBlock = true;
                    break;
                case "EndWith":
                    item = this.AddItem("End With", "", node, parentItem.ParentItem, false, true);
                    break;
                case "EndTry":
                    item = this.AddItem("End Try", "", node, parentItem.ParentItem, false, true);
                    break;
                case "EndUsing":
                    item = this.AddItem("End Using", "", node, parentItem.ParentItem, false, true);
                    break;

                // Leaf Block and Expression nodes add no item; item remains the parent.
                case "Block":
                case "Expression":
                    item = parentItem;
                    break;
                case "AssignmentStatement":
                case "InvocationStatement":
                case "OnErrorStatement":
                case "ThrowStatement":
                    string leafText = this.pgmr.GetValue(node);
                    item = this.AddItem(leafText, node, parentItem, false, true);
                    break;
            }
        }

        // Children are walked only when a first child exists and an item was produced, so a node
        // that yields no item has its subtree skipped.
        if (child != 0 && item != null)
        {
            this.AddNodeItems(child, item);
        }

        // Siblings are handled by recursion rather than a loop, so each following sibling adds one
        // level of call depth.
        nextSibling = this.pgmr.GetNextSibling(node);
        if (nextSibling != 0)
        {
            this.AddNodeItems(nextSibling, parentItem);
        }
    }

    /// <summary>
    /// Returns the function's full source text from its start point to its end point, or an empty
    /// string when no edit point is created.
    /// </summary>
    public override string GetFunctionLabel(EnvDTE.CodeFunction function)
    {
        EnvDTE.EditPoint editPoint = function.StartPoint.CreateEditPoint();

        if (editPoint != null)
        {
            return editPoint.GetText(function.EndPoint);
        }
        return string.Empty;
    }

    /// <summary>
    /// After the base normalization, an underscore followed by a space, the Visual Basic
    /// line-continuation mark, becomes a single space, so "Foo(a, _ b)" becomes "Foo(a,  b)".
    /// </summary>
    protected override string NormalizeText(string text)
    {
        string returnValue = base.NormalizeText(text);
        return returnValue.Replace("_ ", " ");
    }
}
