// Stands in for the grammar engine's Visual Basic grammar (Grammars\VB.GMR, not in the repo): the
// member is parsed by Roslyn and its nodes get the VB grammar's symbol names that
// VbBlockSyntaxMapper looks for; other nodes keep their Roslyn kind name. Statement lists become
// Block nodes; the closing lines (End If, Loop, Next ...) become leaf nodes.
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace Programmar
{
    internal sealed partial class PgmrClass
    {
        private void ParseVisualBasic(string start)
        {
            // A member only parses inside a type (an accessor only inside a property).
            bool accessor = start == "PropertyGetDeclaration" || start == "PropertySetDeclaration";
            string prefix = accessor ? "Class C\r\nProperty P As Object\r\n" : "Class C\r\n";
            string suffix = accessor ? "\r\nEnd Property\r\nEnd Class\r\n" : "\r\nEnd Class\r\n";
            inputOffset = prefix.Length;
            SyntaxTree tree = VisualBasicSyntaxTree.ParseText(prefix + input + suffix);
            AddErrors(tree.GetDiagnostics());
            if (errors.Count > 0)
                return;
            MethodBlockBaseSyntax member = tree.GetRoot().DescendantNodes().OfType<MethodBlockBaseSyntax>()
                .FirstOrDefault(m => accessor ? m is AccessorBlockSyntax : !(m is AccessorBlockSyntax));
            if (member == null)
            {
                errors.Add("Line 1: a " + start + " is expected.");
                return;
            }
            root = AddNode(start, member.Span.Start, member.Span.End, 0);
            int id = AddNode(GetVisualBasicSymbol(member), member.Span.Start, member.Span.End, root);
            AddBlock(member.Statements, member.BlockStatement.Span.End, id);
        }

        private int AddVisualBasic(SyntaxNode node, int parent, string symbol)
        {
            if (node == null)
                return 0;
            int id = AddNode(symbol ?? GetVisualBasicSymbol(node), node.Span.Start, node.Span.End, parent);
            switch (node)
            {
                case MultiLineIfBlockSyntax ifBlock:
                    // If, ElseIf, Else and End If are siblings, so the branches line up.
                    int ifPart = AddNode("IfThenStatement", ifBlock.IfStatement.Span.Start, EndOf(ifBlock.IfStatement, ifBlock.Statements), id);
                    AddVisualBasic(ifBlock.IfStatement.Condition, ifPart, "BooleanExpression");
                    AddBlock(ifBlock.Statements, ifBlock.IfStatement.Span.End, ifPart);
                    foreach (ElseIfBlockSyntax elseIf in ifBlock.ElseIfBlocks)
                    {
                        int elseIfPart = AddNode("ElseIfStatement", elseIf.Span.Start, elseIf.Span.End, id);
                        AddVisualBasic(elseIf.ElseIfStatement.Condition, elseIfPart, "BooleanExpression");
                        AddBlock(elseIf.Statements, elseIf.ElseIfStatement.Span.End, elseIfPart);
                    }
                    AddVisualBasic(ifBlock.ElseBlock, id, null);
                    AddVisualBasic(ifBlock.EndIfStatement, id, "EndIf");
                    break;
                case SingleLineIfStatementSyntax lineIf:
                    AddVisualBasic(lineIf.Condition, id, "BooleanExpression");
                    AddBlock(lineIf.Statements, lineIf.ThenKeyword.Span.End, id);
                    if (lineIf.ElseClause != null)
                    {
                        int elsePart = AddNode("ElseStatement", lineIf.ElseClause.Span.Start, lineIf.ElseClause.Span.End, id);
                        AddBlock(lineIf.ElseClause.Statements, lineIf.ElseClause.ElseKeyword.Span.End, elsePart);
                    }
                    break;
                case ElseBlockSyntax elseBlock:
                    AddBlock(elseBlock.Statements, elseBlock.ElseStatement.Span.End, id);
                    break;
                case SelectBlockSyntax select:
                    AddVisualBasic(select.SelectStatement.Expression, id, null);
                    foreach (CaseBlockSyntax caseBlock in select.CaseBlocks)
                        AddVisualBasic(caseBlock, id, null);
                    AddVisualBasic(select.EndSelectStatement, id, "EndSelect");
                    break;
                case CaseBlockSyntax caseBlock:
                    if (!caseBlock.IsKind(SyntaxKind.CaseElseBlock))
                        AddGroup("CaseClauses", caseBlock.CaseStatement.Cases, caseBlock.CaseStatement.Span.End, id, (n, p) => AddVisualBasic(n, p, "CaseClause"));
                    AddBlock(caseBlock.Statements, caseBlock.CaseStatement.Span.End, id);
                    break;
                case ForBlockSyntax forBlock:
                    // Children: variable, from, to, step (when given), Block, End For.
                    AddVisualBasic(forBlock.ForStatement.ControlVariable, id, null);
                    AddVisualBasic(forBlock.ForStatement.FromValue, id, null);
                    AddVisualBasic(forBlock.ForStatement.ToValue, id, null);
                    if (forBlock.ForStatement.StepClause != null)
                        AddVisualBasic(forBlock.ForStatement.StepClause.StepValue, id, null);
                    AddBlock(forBlock.Statements, forBlock.ForStatement.Span.End, id);
                    AddVisualBasic(forBlock.NextStatement, id, "EndFor");
                    break;
                case ForEachBlockSyntax forEach:
                    AddVisualBasic(forEach.ForEachStatement.ControlVariable, id, null);
                    AddVisualBasic(forEach.ForEachStatement.Expression, id, null);
                    AddBlock(forEach.Statements, forEach.ForEachStatement.Span.End, id);
                    AddVisualBasic(forEach.NextStatement, id, "EndFor");
                    break;
                case DoLoopBlockSyntax doLoop:
                    // Do While/Until puts its condition first; Do ... Loop While/Until after Loop.
                    if (doLoop.DoStatement.WhileOrUntilClause != null)
                        AddVisualBasic(doLoop.DoStatement.WhileOrUntilClause.Condition, id, "BooleanExpression");
                    AddBlock(doLoop.Statements, doLoop.DoStatement.Span.End, id);
                    AddNode("EndLoop", doLoop.LoopStatement.LoopKeyword.Span.Start, doLoop.LoopStatement.LoopKeyword.Span.End, id);
                    WhileOrUntilClauseSyntax loopClause = doLoop.LoopStatement.WhileOrUntilClause;
                    if (loopClause != null)
                        AddVisualBasic(loopClause.Condition, id, loopClause.IsKind(SyntaxKind.WhileClause) ? "while_expression" : "until_expression");
                    break;
                case WhileBlockSyntax whileBlock:
                    AddVisualBasic(whileBlock.WhileStatement.Condition, id, "BooleanExpression");
                    AddBlock(whileBlock.Statements, whileBlock.WhileStatement.Span.End, id);
                    AddVisualBasic(whileBlock.EndWhileStatement, id, "EndWhile");
                    break;
                case TryBlockSyntax tryBlock:
                    AddBlock(tryBlock.Statements, tryBlock.TryStatement.Span.End, id);
                    foreach (CatchBlockSyntax catchBlock in tryBlock.CatchBlocks)
                        AddVisualBasic(catchBlock, id, null);
                    AddVisualBasic(tryBlock.FinallyBlock, id, null);
                    AddVisualBasic(tryBlock.EndTryStatement, id, "EndTry");
                    break;
                case CatchBlockSyntax catchBlock:
                    CatchStatementSyntax catchStatement = catchBlock.CatchStatement;
                    AddVisualBasic(catchStatement.IdentifierName, id, "vbnet_identifier");
                    if (catchStatement.AsClause != null)
                        AddVisualBasic(catchStatement.AsClause.Type, id, "TypeSpec");
                    AddBlock(catchBlock.Statements, catchStatement.Span.End, id);
                    break;
                case FinallyBlockSyntax finallyBlock:
                    AddBlock(finallyBlock.Statements, finallyBlock.FinallyStatement.Span.End, id);
                    break;
                case UsingBlockSyntax usingBlock:
                    UsingStatementSyntax usingStatement = usingBlock.UsingStatement;
                    if (usingStatement.Expression != null)
                        AddVisualBasic(usingStatement.Expression, id, null);
                    else
                        AddGroup("VariableDeclarators", usingStatement.Variables, usingStatement.Span.End, id, (n, p) => AddVisualBasic(n, p, null));
                    AddBlock(usingBlock.Statements, usingStatement.Span.End, id);
                    AddVisualBasic(usingBlock.EndUsingStatement, id, "EndUsing");
                    break;
                case SyncLockBlockSyntax syncLock:
                    AddVisualBasic(syncLock.SyncLockStatement.Expression, id, null);
                    AddBlock(syncLock.Statements, syncLock.SyncLockStatement.Span.End, id);
                    AddVisualBasic(syncLock.EndSyncLockStatement, id, "EndSyncLock");
                    break;
                case WithBlockSyntax withBlock:
                    AddVisualBasic(withBlock.WithStatement.Expression, id, null);
                    AddBlock(withBlock.Statements, withBlock.WithStatement.Span.End, id);
                    AddVisualBasic(withBlock.EndWithStatement, id, "EndWith");
                    break;
                case EndBlockStatementSyntax _:
                case NextStatementSyntax _:
                    // Closing lines are leaves.
                    break;
                default:
                    foreach (SyntaxNode child in node.ChildNodes())
                        AddVisualBasic(child, id, null);
                    break;
            }
            return id;
        }

        private int AddBlock(SyntaxList<StatementSyntax> statements, int emptyPos, int parent)
        {
            return AddGroup("Block", statements, emptyPos, parent, (n, p) => AddVisualBasic(n, p, null));
        }

        private static int EndOf(SyntaxNode header, SyntaxList<StatementSyntax> statements)
        {
            return statements.Count > 0 ? statements[statements.Count - 1].Span.End : header.Span.End;
        }

        private static string GetVisualBasicSymbol(SyntaxNode node)
        {
            switch (node.Kind())
            {
                case SyntaxKind.SubBlock: return "SubDeclaration";
                case SyntaxKind.FunctionBlock: return "FunctionDeclaration";
                case SyntaxKind.ConstructorBlock:
                    return ((ConstructorBlockSyntax)node).SubNewStatement.Modifiers.Any(SyntaxKind.SharedKeyword)
                        ? "SharedConstructorDeclaration" : "ConstructorMemberDeclaration";
                case SyntaxKind.GetAccessorBlock: return "PropertyGetDeclaration";
                case SyntaxKind.SetAccessorBlock: return "PropertySetDeclaration";
                case SyntaxKind.MultiLineIfBlock: return "IfStatement";
                case SyntaxKind.SingleLineIfStatement: return "LineIfThenStatement";
                case SyntaxKind.ElseBlock: return "ElseStatement";
                case SyntaxKind.SelectBlock: return "SelectStatement";
                case SyntaxKind.CaseBlock: return "CaseStatement";
                case SyntaxKind.CaseElseBlock: return "CaseElseStatement";
                case SyntaxKind.ForBlock: return "ForStatement";
                case SyntaxKind.ForEachBlock: return "ForEachStatement";
                case SyntaxKind.DoWhileLoopBlock: return "DoWhileLoopStatement";
                case SyntaxKind.DoUntilLoopBlock: return "DoUntilLoopStatement";
                case SyntaxKind.SimpleDoLoopBlock:
                case SyntaxKind.DoLoopWhileBlock:
                case SyntaxKind.DoLoopUntilBlock: return "DoLoopWhileUntilStatement";
                case SyntaxKind.WhileBlock: return "WhileStatement";
                case SyntaxKind.TryBlock: return "TryStatement";
                case SyntaxKind.CatchBlock: return "CatchStatement";
                case SyntaxKind.FinallyBlock: return "FinallyStatement";
                case SyntaxKind.UsingBlock: return "UsingStatement";
                case SyntaxKind.SyncLockBlock: return "SyncLockStatement";
                case SyntaxKind.WithBlock: return "WithStatement";
                case SyntaxKind.ReturnStatement: return "ReturnStatement";
                case SyntaxKind.ExpressionStatement:
                case SyntaxKind.CallStatement: return "InvocationStatement";
                case SyntaxKind.LocalDeclarationStatement: return "LocalDeclarationStatement";
                case SyntaxKind.ThrowStatement: return "ThrowStatement";
                case SyntaxKind.GoToStatement: return "GotoStatement";
                case SyntaxKind.StopStatement: return "StopStatement";
                case SyntaxKind.EndStatement: return "EndStatement";
                case SyntaxKind.AddHandlerStatement: return "AddHandlerStatement";
                case SyntaxKind.RemoveHandlerStatement: return "RemoveHandlerStatement";
                case SyntaxKind.OnErrorGoToZeroStatement:
                case SyntaxKind.OnErrorGoToMinusOneStatement:
                case SyntaxKind.OnErrorGoToLabelStatement:
                case SyntaxKind.OnErrorResumeNextStatement:
                case SyntaxKind.ResumeStatement:
                case SyntaxKind.ResumeLabelStatement:
                case SyntaxKind.ResumeNextStatement: return "UnstructuredExceptionStatement";
                default:
                    if (node is AssignmentStatementSyntax)
                        return "AssignmentStatement";
                    if (node is ExitStatementSyntax)
                        return "ExitStatement";
                    if (node is ContinueStatementSyntax)
                        return "ContinueStatement";
                    return node.Kind().ToString();
            }
        }
    }
}
