// 替身：代替 Microsoft Access (Jet) 数据库，这些机器上没有它。
// 在 web.config 中注册的 DbProviderFactory，把 access.cs 的每条 SQL 交给 SQLite (Mono.Data.Sqlite)，
// 并把 Access 的 "select top n ..." 改成 "... limit n"。
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetStandIn
{
    public sealed class JetFactory : DbProviderFactory
    {
        public static readonly JetFactory Instance = new JetFactory();

        public override DbConnection CreateConnection()
        {
            return new SqliteConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new JetCommand();
        }
    }

    public sealed class JetCommand : DbCommand
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private readonly SqliteCommand command = new SqliteCommand();

        public override string CommandText
        {
            get { return command.CommandText; }
            set
            {
                Match top = Top.Match(value);
                // Only a TOP directly after the opening select becomes LIMIT; Jet also accepts TOP
                // after DISTINCT or inside a subquery, and those reach SQLite unchanged here.
                command.CommandText = top.Success ? "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value : value;
            }
        }

        protected override DbConnection DbConnection
        {
            get { return command.Connection; }
            set { command.Connection = (SqliteConnection)value; }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return command.ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                command.Dispose();
            }
            base.Dispose(disposing);
        }

        // DbCommand 必须有的其余成员
        public override int CommandTimeout { get { return command.CommandTimeout; } set { command.CommandTimeout = value; } }
        public override CommandType CommandType { get { return command.CommandType; } set { command.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return command.UpdatedRowSource; } set { command.UpdatedRowSource = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return command.Parameters; } }
        protected override DbTransaction DbTransaction { get { return command.Transaction; } set { command.Transaction = (SqliteTransaction)value; } }
        public override void Cancel() { command.Cancel(); }
        protected override DbParameter CreateDbParameter() { return command.CreateParameter(); }
        public override object ExecuteScalar() { return command.ExecuteScalar(); }
        public override void Prepare() { command.Prepare(); }
    }
}
