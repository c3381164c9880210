/*
 * Builds an outline of CodeBlockItem entries from a parse tree of C# member bodies, so that
 * control-flow statements and some single statements show up as labelled items. AddNodeItem gets
 * one node and the current parent item. It picks an item by the node's grammar symbol name, walks
 * the node's first child under that item, and walks the next sibling under the same parent, so one
 * call covers a whole body through AddNodeItems. Node handles are integers, and 0 means no node.
 * GetForHeader and AddCallItem build label text, and GetFunctionLabel reads a function's source
 * through the DTE code model.
 */
using System;

using EnvDTE;
using App.CodeMap;

internal sealed class CSharpOutlineProvider : OutlineNodeBuilder
{
	# region Constructor, destructor

	public CSharpOutlineProvider()
	{
	}

	# endregion

	# region Methods

	public override string GetNodeLabel()
	{
		return "CS.GMR";
	}

	public override string GetDetailText()
	{
		return "class_member_declaration";
	}

	/// <summary>
	/// Matches the grammar symbol name exactly and with case; any name not in the list returns
	/// false.
	/// </summary>
	public override bool IsNodeIncluded(string symbolName)
	{
		switch (symbolName)
		{
			case "method_declaration":
			case "constructor_declaration":
			case "static_constructor_declaration":
			case "destructor_declaration":
			case "indexer_declaration":
			case "operator_declaration":
			case "property_declaration":
			case "get_accessor_declaration":
			case "set_accessor_declaration":
			case "block":
			case "embedded_statement":
			case "boolean_expression":
			case "do_statement":
			case "while_statement":
			case "switch_statement":
			case "switch_section":
			case "if_statement":
			case "else_statement":
			case "else_if_statement":
			case "for_statement":
			case "foreach_statement":
			case "expression":
			case "for_iterator":
			case "for_condition":
			case "for_initializer":
				return true;

			default:
				return false;
		}
	}

	public override void AddNodeItem(int node, string symbolName, CodeBlockItem parentItem)
	{
		// The tree is reached by casting pgmr to IParseTreeAccess; the cast throws if pgmr does
		// not implement that interface.
		IParseTreeAccess tree = (IParseTreeAccess)pgmr;
		CodeBlockItem item = null;
		int parentNode = tree.GetParent(node);
		int firstChild = tree.GetChild(node, 0);
		string firstChildText = tree.GetValue(firstChild);
		// Marks nodes whose children must not be walked; such a node may still get an item of its
		// own.
		bool isLeaf = false;

		switch (symbolName)
		{
			case "block":
			case "embedded_statement":
			case "expression":
			case "selection_statement":
			case "iteration_statement":
			case "method_declaration":
			case "property_declaration":
			case "get_accessor_declaration":
			case "set_accessor_declaration":
			case "constructor_declaration":
			case "static_constructor_declaration":
			case "destructor_declaration":
			case "indexer_declaration":
			case "operator_declaration":
				// These symbols add no item of their own: item stays the parent, so their children
				// attach straight to the enclosing item.
				item = parentItem;
				break;

			case "if_statement":
				item = AddItem("if ", firstChildText, node, parentItem, false, false);
				item.IsIfBlock = true;
				break;

			case "boolean_expression":
				// A boolean expression directly under an if statement leaves item null, so its
				// subtree is skipped; anywhere else it passes its children through to the parent.
				if (GetNodeSymbolName(tree, parentNode) != "if_statement")
					item = parentItem;
				break;

			case "else_if_statement":
				// Else-if, else, catch and finally items go under parentItem.ParentItem, which
				// makes them siblings of the item being walked rather than its children.
				item = AddItem("else if ", firstChildText, node, parentItem.ParentItem, false, false);
				item.IsIfBlock = true;
				break;

			case "else_statement":
				item = AddItem("else", "", node, parentItem.ParentItem, false, false);
				item.IsIfBlock = true;
				break;

			case "while_statement":
				item = AddItem("while ", firstChildText, node, parentItem, false, false);
				item.IsWhileBlock = true;
				break;

			case "using_statement":
				item = AddItem("using ", firstChildText, node, parentItem, false, false);
				break;

			case "do_statement":
				// The label takes the text of the second child, not the first.
				item = AddItem("do... while ", tree.GetValue(tree.GetChild(node, 1)), node, parentItem, false, false);
				item.IsWhileBlock = true;
				break;

			case "for_statement":
				item = AddItem("for ", GetForHeader(tree, node, firstChild, firstChildText), node, parentItem, false, false);
				item.IsForBlock = true;
				break;

			case "for_initializer":
			case "for_condition":
			case "for_iterator":
				// The for header parts are already in the for label from GetForHeader, so they are
				// leaves and get no item.
				isLeaf = true;
				break;

			case "foreach_statement":
				string variableType = firstChildText;
				string variableName = tree.GetValue(tree.GetChild(node, 1));
				string collectionText = tree.GetValue(tree.GetChild(node, 2));
				// The label joins the first three children; for example, children int, x and items
				// give "foreach int x in items".
				item = AddItem("foreach ", variableType + " " + variableName + " in " + collectionText, node, parentItem, false, false);
				item.IsForBlock = true;
				break;

			case "switch_statement":
				item = AddItem("switch ", firstChildText, node, parentItem, false, true);
				item.IsSelectBlock = true;
				break;

			case "switch_section":
				// Example: a normalized label "case 1: case 2:" becomes "case 1, 2:", then "case
				// 1, 2" after the trailing colon is cut, then "1, 2" after the leading "case " is
				// cut.
				string caseLabel = NormalizeText(firstChildText).Replace(": case ", ", ");
				if (caseLabel.EndsWith(":"))
					caseLabel = caseLabel.Substring(0, caseLabel.Length - 1);
				if (caseLabel.StartsWith("case "))
					caseLabel = caseLabel.Substring(5);
				item = AddItem("case ", caseLabel, node, parentItem, true, false);
				break;

			case "try_statement":
				item = AddItem("try", "", node, parentItem, false, false);
				break;

			case "catch_statement":
				int lineEnd = firstChildText.IndexOf("\n");
				// Only the first child's text up to the first newline is kept; text with no
				// newline is used whole.
				string catchText = lineEnd >= 0 ? firstChildText.Substring(0, lineEnd) : firstChildText;
				item = AddItem("catch ", catchText, node, parentItem.ParentItem, false, false);
				break;

			case "finally_statement":
				item = AddItem("finally", "", node, parentItem.ParentItem, false, false);
				break;

			case "throw_statement":
			case "declaration_statement":
			case "continue_statement":
			case "goto_statement":
			case "return_statement":
			case "yield_statement":
				// Single statements are labelled with their first child's text and marked as
				// leaves, so nothing nested inside them is added.
				item = AddItem(firstChildText, node, parentItem, false, true);
				isLeaf = true;
				break;

			case "break_statement":
				// break passes through, so anything beneath it attaches to the enclosing item.
				item = parentItem;
				break;

			case "invocation_operator":
			case "element_access_operator":
			case "post_increment_operator":
			case "post_decrement_operator":
				// Passes the operator's parent term; AddCallItem returns null when the term does
				// not have the expected shape, and then the subtree is skipped.
				item = AddCallItem(tree, parentNode, symbolName, parentItem);
				break;

			case "concatenation_assignment":
				item = AddItem(tree.GetValue(parentNode), node, parentItem, false, true);
				isLeaf = true;
				break;

			case "assignment_clause":
				// Only an assignment directly inside an expression gets an item, labelled with
				// that expression's text; for a lambda value the label is cut before "=>", so "h =
				// (s, e) => Run()" becomes "h = (s, e) ". The clause is a leaf either way.
				if (GetNodeSymbolName(tree, parentNode) == "expression")
				{
					int valueNode = tree.GetChild(node, 1);
					bool isLambda = GetNodeSymbolName(tree, valueNode) == "expression" &&
						GetNodeSymbolName(tree, tree.GetChild(valueNode, 0)) == "lambda_expression";

					string assignmentText = tree.GetValue(parentNode);
					if (isLambda)
					{
						int arrowIndex = assignmentText.IndexOf("=>");
						if (arrowIndex >= 0)
							assignmentText = assignmentText.Substring(0, arrowIndex);
					}
					item = AddItem(assignmentText, parentNode, parentItem, false, true);
				}
				isLeaf = true;
				break;

			case "conditional_expression":
				isLeaf = true;
				break;

			case "QQExpression":
				item = AddItem(tree.GetValue(node), node, parentItem, false, true);
				break;
		}

		// Children are walked only for non-leaf nodes that got an item; when item is null, as for
		// unknown symbols, the whole subtree is dropped.
		if (!isLeaf && firstChild != 0 && item != null)
			AddNodeItems(firstChild, item);

		// The sibling always continues under the original parentItem, whatever this node produced,
		// so the walk goes on after leaves and skipped nodes.
		int nextSibling = tree.GetNextSibling(node);
		if (nextSibling != 0)
			AddNodeItems(nextSibling, parentItem);
	}

	protected override string NormalizeText(string text)
	{
		return base.NormalizeText(text);
	}

	/// <summary>
	/// Returns the source text from the function's header start, or from its plain start point if
	/// asking for the header throws, up to its end point.
	/// </summary>
	public override string GetFunctionLabel(CodeFunction codeFunction)
	{
		EditPoint editPoint = null;
		try
		{
			editPoint = codeFunction.GetStartPoint(vsCMPart.vsCMPartHeader).CreateEditPoint();
		}
		catch
		{
		}

		if (editPoint == null)
			editPoint = codeFunction.StartPoint.CreateEditPoint();

		if (editPoint != null)
			return editPoint.GetText(codeFunction.EndPoint);

		return string.Empty;
	}

	private static string GetNodeSymbolName(IParseTreeAccess tree, int node)
	{
		return tree.GetSymbolName(tree.GetNodeSymbolID(node));
	}

	/// <summary>
	/// Joins initializer, condition and iterator with semicolons; a condition or iterator read as a
	/// later child gets a leading space. For example, "int i = 0", "i &lt; n" and "i++" give "int i
	/// = 0; i &lt; n; i++". When the condition is the first child, no space is added, giving ";i
	/// &lt; n; i++". If no part matches, the result is ";;".
	/// </summary>
	private static string GetForHeader(IParseTreeAccess tree, int node, int firstChild, string firstChildText)
	{
		string initializer = string.Empty;
		string condition = string.Empty;
		string iterator = string.Empty;

		switch (GetNodeSymbolName(tree, firstChild))
		{
			case "for_iterator":
				iterator = " " + firstChildText;
				break;

			case "for_condition":
				condition = firstChildText ?? "";
				int iteratorNode = tree.GetChild(node, 1);
				if (GetNodeSymbolName(tree, iteratorNode) == "for_iterator")
					iterator = " " + tree.GetValue(iteratorNode);
				break;

			case "for_initializer":
				initializer = firstChildText;
				int secondChild = tree.GetChild(node, 1);
				switch (GetNodeSymbolName(tree, secondChild))
				{
					case "for_iterator":
						iterator = " " + tree.GetValue(secondChild);
						break;

					case "for_condition":
						condition = " " + tree.GetValue(secondChild);
						int thirdChild = tree.GetChild(node, 2);
						if (GetNodeSymbolName(tree, thirdChild) == "for_iterator")
							iterator = " " + tree.GetValue(thirdChild);
						break;
				}
				break;
		}

		return initializer + ";" + condition + ";" + iterator;
	}

	/// <summary>
	/// Returns an item only for a QualRefFirstTerm led by cs_ident or a QualRefTerm led by
	/// IdentifierOrKeyword (either may also be led by QualRefSpecial) whose second child is the
	/// given operator. The label is the text of the term's parent statement, and null is returned
	/// otherwise.
	/// </summary>
	private CodeBlockItem AddCallItem(IParseTreeAccess tree, int termNode, string operatorName, CodeBlockItem parentItem)
	{
		string leadSymbol;
		switch (GetNodeSymbolName(tree, termNode))
		{
			case "QualRefFirstTerm":
				leadSymbol = "cs_ident";
				break;
			case "QualRefTerm":
				leadSymbol = "IdentifierOrKeyword";
				break;
			default:
				return null;
		}

		if (GetNodeSymbolName(tree, tree.GetChild(termNode, 1)) != operatorName)
			return null;

		string leadName = GetNodeSymbolName(tree, tree.GetChild(termNode, 0));
		if (leadName != leadSymbol && leadName != "QualRefSpecial")
			return null;

		int statementNode = tree.GetParent(termNode);
		return AddItem(tree.GetValue(statementNode), statementNode, parentItem, false, true);
	}

	# endregion
}
