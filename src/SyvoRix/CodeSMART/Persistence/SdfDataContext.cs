using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace SyvoRix.CodeSMART.Persistence
{
    /// <summary>
    /// The data context of a project's database (the .csdat file beside the project) with its
    /// Projects and Documents tables. LINQ to SQL translates queries for SQL Server only, so the
    /// context keeps its tables itself: the rows are read with the first use of a table and new
    /// rows are written by SubmitChanges, all through the SQL Server Compact connection it is given.
    /// </summary>
    internal sealed class SdfDataContext
    {
        private readonly SqlCeConnection connection;
        private readonly SdfTable<ProjectData> projects = new SdfTable<ProjectData>();
        private readonly SdfTable<DocumentData> documents = new SdfTable<DocumentData>();
        private bool loaded;

        public SdfDataContext(SqlCeConnection connection)
        {
            this.connection = connection;
        }

        public SqlCeConnection Connection
        {
            get { return connection; }
        }

        public SdfTable<ProjectData> Projects
        {
            get
            {
                Load();
                return projects;
            }
        }

        public SdfTable<DocumentData> Documents
        {
            get
            {
                Load();
                return documents;
            }
        }

        /// <summary>
        /// Creates the database file and its two tables; the file must not exist yet.
        /// </summary>
        public void CreateDatabase()
        {
            new SqlCeEngine(connection.ConnectionString).CreateDatabase();
            Execute("CREATE TABLE Projects (Id int IDENTITY(1,1) PRIMARY KEY, GuidId nvarchar(38) NOT NULL)");
            Execute("CREATE TABLE Documents (ProjectId int NOT NULL, RelativeFullName nvarchar(260) NOT NULL)");
        }

        /// <summary>
        /// Writes the queued rows; a project row gets the Id the database gave it.
        /// </summary>
        public void SubmitChanges()
        {
            Load();
            foreach (ProjectData project in projects.GetPending())
            {
                using (SqlCeCommand command = new SqlCeCommand("INSERT INTO Projects (GuidId) VALUES (@GuidId)", GetOpenConnection()))
                {
                    command.Parameters.AddWithValue("@GuidId", project.GuidId);
                    command.ExecuteNonQuery();
                }
                using (SqlCeCommand command = new SqlCeCommand("SELECT @@IDENTITY", GetOpenConnection()))
                {
                    project.Id = Convert.ToInt32(command.ExecuteScalar());
                }
                projects.Accept(project);
            }
            foreach (DocumentData document in documents.GetPending())
            {
                using (SqlCeCommand command = new SqlCeCommand("INSERT INTO Documents (ProjectId, RelativeFullName) VALUES (@ProjectId, @RelativeFullName)", GetOpenConnection()))
                {
                    command.Parameters.AddWithValue("@ProjectId", document.ProjectId);
                    command.Parameters.AddWithValue("@RelativeFullName", document.RelativeFullName);
                    command.ExecuteNonQuery();
                }
                documents.Accept(document);
            }
        }

        private void Load()
        {
            if (loaded)
                return;
            using (SqlCeCommand command = new SqlCeCommand("SELECT Id, GuidId FROM Projects", GetOpenConnection()))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    projects.Accept(new ProjectData { Id = reader.GetInt32(0), GuidId = reader.GetString(1) });
            }
            using (SqlCeCommand command = new SqlCeCommand("SELECT ProjectId, RelativeFullName FROM Documents", GetOpenConnection()))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    documents.Accept(new DocumentData { ProjectId = reader.GetInt32(0), RelativeFullName = reader.GetString(1) });
            }
            loaded = true;
        }

        private void Execute(string sql)
        {
            using (SqlCeCommand command = new SqlCeCommand(sql, GetOpenConnection()))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The connection is opened on first use and stays open until PersistenceManager closes it.
        /// </summary>
        private SqlCeConnection GetOpenConnection()
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return connection;
        }
    }
}
