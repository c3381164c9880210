// Stands in for System.Data.SqlServerCe (SQL Server Compact), which no registry here serves:
// the connection, its connection string builder, the engine that creates a database file and the
// command with parameters, only with the members the extension calls. A database is one file
// holding its tables (rows and schema) as a DataSet's XML; the command runs the few SQL statement
// shapes the extension sends (see SqlCeCommand).
using System;
using System.Data;
using System.Data.Common;
using System.IO;

namespace System.Data.SqlServerCe
{
    internal sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource
        {
            get { object value; return TryGetValue("Data Source", out value) ? (string)value : string.Empty; }
            set { this["Data Source"] = value; }
        }
    }

    /// <summary>
    /// Open reads the database file, every change a command makes is written back at once, Close
    /// drops what was read.
    /// </summary>
    internal sealed class SqlCeConnection
    {
        private readonly string connectionString;
        private DataSet database;
        private object lastIdentity = DBNull.Value;

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public string DataSource
        {
            get { return new SqlCeConnectionStringBuilder { ConnectionString = connectionString }.DataSource; }
        }

        public ConnectionState State
        {
            get { return database == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            if (database != null)
                throw new InvalidOperationException("The connection is already open.");
            if (!File.Exists(DataSource))
                throw new InvalidOperationException("The database file cannot be found: " + DataSource);
            DataSet data = new DataSet("Database");
            data.ReadXml(DataSource, XmlReadMode.ReadSchema);
            database = data;
        }

        public void Close()
        {
            database = null;
        }

        internal DataSet GetDatabase()
        {
            if (database == null)
                throw new InvalidOperationException("The connection is not open.");
            return database;
        }

        internal object GetLastIdentity()
        {
            return lastIdentity;
        }

        internal void SetLastIdentity(object value)
        {
            lastIdentity = value;
        }

        internal void Save()
        {
            GetDatabase().WriteXml(DataSource, XmlWriteMode.WriteSchema);
        }
    }

    internal sealed class SqlCeEngine
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Creates an empty database file; an existing file is an error, as with SQL Server Compact.
        /// </summary>
        public void CreateDatabase()
        {
            string path = new SqlCeConnectionStringBuilder { ConnectionString = connectionString }.DataSource;
            if (File.Exists(path))
                throw new InvalidOperationException("The database file already exists: " + path);
            new DataSet("Database").WriteXml(path, XmlWriteMode.WriteSchema);
        }
    }
}
