// Stands in for System.Data.SqlServerCe.SqlCeCommand and its parameters (SQL Server Compact, not
// served here). It runs these statement shapes over the connection's tables, values always as
// parameters:
//   CREATE TABLE t (c type [IDENTITY(seed,step)] [PRIMARY KEY] [NOT NULL], ...)   int columns are
//                                                                                   Int32, others strings
//   INSERT INTO t (c, ...) VALUES (@p, ...)
//   SELECT @@IDENTITY (ExecuteScalar)                                                 the last identity inserted
//   SELECT c, ... FROM t
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal sealed class SqlCeParameterCollection
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void AddWithValue(string parameterName, object value)
        {
            values[parameterName.TrimStart('@')] = value ?? DBNull.Value;
        }

        internal object GetValue(string parameterName)
        {
            object value;
            if (!values.TryGetValue(parameterName.TrimStart('@'), out value))
                throw new InvalidOperationException("The parameter " + parameterName + " has no value.");
            return value;
        }
    }

    /// <summary>
    /// Unlike the public SqlCeCommand, which derives from DbCommand and lets CommandText and
    /// Connection be set after construction, this stub takes both only through its constructor and
    /// they stay fixed.
    /// </summary>
    internal sealed class SqlCeCommand : IDisposable
    {
        private static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+(\w+)\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Insert = new Regex(@"^\s*INSERT\s+INTO\s+(\w+)\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex SelectIdentity = new Regex(@"^\s*SELECT\s+@@IDENTITY\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Select = new Regex(@"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Identity = new Regex(@"IDENTITY\s*\(\s*(\d+)\s*,\s*(\d+)\s*\)", RegexOptions.IgnoreCase);

        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; }

        public SqlCeConnection Connection { get; }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            DataSet database = Connection.GetDatabase();
            Match match = CreateTable.Match(CommandText);
            if (match.Success)
            {
                if (database.Tables.Contains(match.Groups[1].Value))
                    throw new InvalidOperationException("The table " + match.Groups[1].Value + " already exists.");
                DataTable table = database.Tables.Add(match.Groups[1].Value);
                foreach (string definition in SplitColumns(match.Groups[2].Value))
                {
                    string[] words = definition.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    bool isInt = words[1].StartsWith("int", StringComparison.OrdinalIgnoreCase);
                    DataColumn column = table.Columns.Add(words[0], isInt ? typeof(int) : typeof(string));
                    column.AllowDBNull = definition.IndexOf("NOT NULL", StringComparison.OrdinalIgnoreCase) < 0;
                    Match identity = Identity.Match(definition);
                    if (identity.Success)
                    {
                        column.AutoIncrement = true;
                        column.AutoIncrementSeed = long.Parse(identity.Groups[1].Value);
                        column.AutoIncrementStep = long.Parse(identity.Groups[2].Value);
                    }
                    if (definition.IndexOf("PRIMARY KEY", StringComparison.OrdinalIgnoreCase) >= 0)
                        table.PrimaryKey = new[] { column };
                }
                Connection.Save();
                return 0;
            }

            match = Insert.Match(CommandText);
            if (match.Success)
            {
                DataTable table = GetTable(database, match.Groups[1].Value);
                string[] columns = SplitList(match.Groups[2].Value);
                string[] values = SplitList(match.Groups[3].Value);
                if (columns.Length != values.Length)
                    throw new InvalidOperationException("The INSERT names " + columns.Length + " columns but " + values.Length + " values.");
                DataRow row = table.NewRow();
                for (int i = 0; i < columns.Length; i++)
                {
                    if (!values[i].StartsWith("@"))
                        throw new NotSupportedException("Values are taken as parameters only: " + values[i]);
                    row[columns[i]] = parameters.GetValue(values[i]);
                }
                table.Rows.Add(row);
                DataColumn identity = table.Columns.Cast<DataColumn>().FirstOrDefault(c => c.AutoIncrement);
                if (identity != null)
                    Connection.SetLastIdentity(row[identity]);
                Connection.Save();
                return 1;
            }

            throw new NotSupportedException("The stand-in does not run this statement: " + CommandText);
        }

        public object ExecuteScalar()
        {
            // The public ExecuteScalar gives the first column of the first row of any query, but
            // this stub answers only SELECT @@IDENTITY and throws NotSupportedException for every
            // other text.
            if (!SelectIdentity.IsMatch(CommandText))
                throw new NotSupportedException("The stand-in does not run this query: " + CommandText);
            object identity = Connection.GetLastIdentity();
            // SQL Server Compact hands @@IDENTITY back as a numeric (decimal) value.
            return identity is DBNull ? identity : (object)Convert.ToDecimal(identity);
        }

        public DbDataReader ExecuteReader()
        {
            Match match = Select.Match(CommandText);
            if (!match.Success)
                throw new NotSupportedException("The stand-in does not run this query: " + CommandText);
            DataTable table = GetTable(Connection.GetDatabase(), match.Groups[2].Value);
            // The public ExecuteReader returns a SqlCeDataReader, but this stub returns a
            // DataTableReader over a copy of the named columns made at this call. Any clause after
            // the table name, such as WHERE or ORDER BY, makes the pattern fail and throws
            // NotSupportedException.
            return new DataView(table).ToTable(false, SplitList(match.Groups[1].Value)).CreateDataReader();
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the public command releases its resources
        /// here.
        /// </summary>
        public void Dispose()
        {
        }

        private static DataTable GetTable(DataSet database, string name)
        {
            if (!database.Tables.Contains(name))
                throw new InvalidOperationException("The table " + name + " does not exist.");
            return database.Tables[name];
        }

        private static string[] SplitList(string list)
        {
            return list.Split(',').Select(item => item.Trim()).ToArray();
        }

        /// <summary>
        /// Splits column definitions on the commas outside parentheses (IDENTITY(1,1), nvarchar(40)).
        /// </summary>
        private static List<string> SplitColumns(string definitions)
        {
            List<string> result = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < definitions.Length; i++)
            {
                if (definitions[i] == '(')
                    depth++;
                else if (definitions[i] == ')')
                    depth--;
                else if (definitions[i] == ',' && depth == 0)
                {
                    result.Add(definitions.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            result.Add(definitions.Substring(start).Trim());
            return result;
        }
    }
}
