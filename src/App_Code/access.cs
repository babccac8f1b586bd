/*
 * Runs SQL through whichever ADO.NET provider the "conn" connection string names, so configuration
 * alone decides the database. Command builds an open command for GreatDs, which loads a result
 * set, and for DoSql, which runs a statement with values; each call opens its own connection and
 * disposes it before returning.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

/// <summary>
/// 数据库访问：用 web.config 中名为 conn 的连接字符串和它的提供程序执行 SQL
/// </summary>
public class access
{
    /// <summary>
    /// The connection is already open when this returns, so the caller owns it; disposing the
    /// command alone does not dispose it, hence the separate using (cmd.Connection) below.
    /// </summary>
    private static DbCommand Command(string sql)
    {
        ConnectionStringSettings conn = ConfigurationManager.ConnectionStrings["conn"];
        DbProviderFactory factory = DbProviderFactories.GetFactory(conn.ProviderName);
        DbCommand cmd = factory.CreateCommand();
        cmd.Connection = factory.CreateConnection();
        cmd.Connection.ConnectionString = conn.ConnectionString;
        cmd.CommandText = sql;
        cmd.Connection.Open();
        return cmd;
    }
    /// <summary>
    /// 返回查询的结果集
    /// </summary>
    public static DataSet GreatDs(string sql)
    {
        DataSet ds = new DataSet();
        using (DbCommand cmd = Command(sql))
        using (cmd.Connection)
        using (DbDataReader dr = cmd.ExecuteReader())
        {
            ds.Load(dr, LoadOption.OverwriteChanges, "Table");
        }
        return ds;
    }
    /// <summary>
    /// 执行一条 SQL 语句，values 依次填入语句中的 ? 参数
    /// </summary>
    public static void DoSql(string sql, params object[] values)
    {
        using (DbCommand cmd = Command(sql))
        using (cmd.Connection)
        {
            foreach (object value in values)
            {
                // Parameters get no names, so order is their only link to the ? marks: values[0]
                // fills the first ?, values[1] the second.
                DbParameter parameter = cmd.CreateParameter();
                parameter.Value = value;
                cmd.Parameters.Add(parameter);
            }
            cmd.ExecuteNonQuery();
        }
    }
}
