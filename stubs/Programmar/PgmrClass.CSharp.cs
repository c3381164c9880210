// Stands in for the grammar engine's C# grammar (Grammars\CS.GMR, not in the repo): the member is
// parsed by Roslyn and its nodes get the C# grammar's symbol names that CSharpOutlineProvider
// looks for; other nodes keep their Roslyn kind name. Keywords and punctuation are not nodes;
// identifiers are (cs_ident).
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Programmar
{
    internal sealed partial class PgmrClass
    {
        private void ParseCSharp(string start)
        {
            MemberDeclarationSyntax member = SyntaxFactory.ParseMemberDeclaration(input);
            if (member == null)
            {
                errors.Add("Line 1: a class member declaration is expected.");
                return;
            }
            AddErrors(member.GetDiagnostics());
            if (errors.Count > 0)
                return;
            root = AddNode(start, member.Span.Start, member.Span.End, 0);
            AddCSharp(member, root, null);
        }

        private int AddCSharp(SyntaxNode node, int parent, string symbol)
        {
            if (node == null)
                return 0;
            int id = AddNode(symbol ?? GetCSharpSymbol(node), node.Span.Start, node.Span.End, parent);
            switch (node)
            {
                case IfStatementSyntax ifStatement:
                    AddCSharpIfParts(ifStatement, id);
                    break;
                case ElseClauseSyntax elseClause:
                    // "else if" is one else_if_statement holding the inner if's parts.
                    if (elseClause.Statement is IfStatementSyntax elseIf)
                        AddCSharpIfParts(elseIf, id);
                    else
                        AddCSharp(elseClause.Statement, id, null);
                    break;
                case WhileStatementSyntax whileStatement:
                    AddCSharp(whileStatement.Condition, id, "boolean_expression");
                    AddCSharp(whileStatement.Statement, id, null);
                    break;
                case DoStatementSyntax doStatement:
                    AddCSharp(doStatement.Statement, id, null);
                    AddCSharp(doStatement.Condition, id, "boolean_expression");
                    break;
                case ForStatementSyntax forStatement:
                    if (forStatement.Declaration != null)
                        AddCSharp(forStatement.Declaration, id, "for_initializer");
                    else if (forStatement.Initializers.Count > 0)
                        AddGroup("for_initializer", forStatement.Initializers, 0, id, (n, p) => AddCSharp(n, p, null));
                    AddCSharp(forStatement.Condition, id, "for_condition");
                    if (forStatement.Incrementors.Count > 0)
                        AddGroup("for_iterator", forStatement.Incrementors, 0, id, (n, p) => AddCSharp(n, p, null));
                    AddCSharp(forStatement.Statement, id, null);
                    break;
                case ForEachStatementSyntax forEach:
                    AddCSharp(forEach.Type, id, null);
                    AddNode("cs_ident", forEach.Identifier.Span.Start, forEach.Identifier.Span.End, id);
                    AddCSharp(forEach.Expression, id, null);
                    AddCSharp(forEach.Statement, id, null);
                    break;
                case SwitchStatementSyntax switchStatement:
                    AddCSharp(switchStatement.Expression, id, null);
                    foreach (SwitchSectionSyntax section in switchStatement.Sections)
                        AddCSharp(section, id, null);
                    break;
                case SwitchSectionSyntax section:
                    AddGroup("switch_labels", section.Labels, section.Span.Start, id, (n, p) => AddCSharp(n, p, null));
                    foreach (StatementSyntax statement in section.Statements)
                        AddCSharp(statement, id, null);
                    break;
                default:
                    foreach (SyntaxNodeOrToken child in node.ChildNodesAndTokens())
                    {
                        if (child.IsNode)
                            AddCSharp(child.AsNode(), id, null);
                        else if (child.IsKind(SyntaxKind.IdentifierToken))
                            AddNode("cs_ident", child.Span.Start, child.Span.End, id);
                    }
                    break;
            }
            return id;
        }

        private void AddCSharpIfParts(IfStatementSyntax ifStatement, int id)
        {
            AddCSharp(ifStatement.Condition, id, "boolean_expression");
            AddCSharp(ifStatement.Statement, id, null);
            AddCSharp(ifStatement.Else, id, null);
        }

        private static string GetCSharpSymbol(SyntaxNode node)
        {
            switch (node.Kind())
            {
                case SyntaxKind.MethodDeclaration: return "method_declaration";
                case SyntaxKind.ConstructorDeclaration:
                    return ((ConstructorDeclarationSyntax)node).Modifiers.Any(SyntaxKind.StaticKeyword)
                        ? "static_constructor_declaration" : "constructor_declaration";
                case SyntaxKind.DestructorDeclaration: return "destructor_declaration";
                case SyntaxKind.IndexerDeclaration: return "indexer_declaration";
                case SyntaxKind.OperatorDeclaration:
                case SyntaxKind.ConversionOperatorDeclaration: return "operator_declaration";
                case SyntaxKind.PropertyDeclaration: return "property_declaration";
                case SyntaxKind.GetAccessorDeclaration: return "get_accessor_declaration";
                case SyntaxKind.SetAccessorDeclaration: return "set_accessor_declaration";
                case SyntaxKind.Block: return "block";
                case SyntaxKind.IfStatement: return "if_statement";
                case SyntaxKind.ElseClause:
                    return ((ElseClauseSyntax)node).Statement is IfStatementSyntax ? "else_if_statement" : "else_statement";
                case SyntaxKind.WhileStatement: return "while_statement";
                case SyntaxKind.DoStatement: return "do_statement";
                case SyntaxKind.ForStatement: return "for_statement";
                case SyntaxKind.ForEachStatement: return "foreach_statement";
                case SyntaxKind.SwitchStatement: return "switch_statement";
                case SyntaxKind.SwitchSection: return "switch_section";
                case SyntaxKind.TryStatement: return "try_statement";
                case SyntaxKind.CatchClause: return "catch_statement";
                case SyntaxKind.FinallyClause: return "finally_statement";
                case SyntaxKind.UsingStatement: return "using_statement";
                case SyntaxKind.LockStatement: return "lock_statement";
                case SyntaxKind.ReturnStatement: return "return_statement";
                case SyntaxKind.ThrowStatement: return "throw_statement";
                case SyntaxKind.LocalDeclarationStatement: return "declaration_statement";
                case SyntaxKind.ContinueStatement: return "continue_statement";
                case SyntaxKind.BreakStatement: return "break_statement";
                case SyntaxKind.GotoStatement:
                case SyntaxKind.GotoCaseStatement:
                case SyntaxKind.GotoDefaultStatement: return "goto_statement";
                case SyntaxKind.YieldReturnStatement:
                case SyntaxKind.YieldBreakStatement: return "yield_statement";
                case SyntaxKind.ExpressionStatement: return "expression_statement";
                case SyntaxKind.ConditionalExpression: return "conditional_expression";
                case SyntaxKind.SimpleLambdaExpression:
                case SyntaxKind.ParenthesizedLambdaExpression: return "lambda_expression";
                default: return node.Kind().ToString();
            }
        }
    }
}
