/*
 * Runs SQL on a database whose connection class is given only as a Type. Each call builds a
 * command from the text and a SortedList of named parameters, then disposes both command and
 * connection. Error handling differs between calls: ExecuteSQL turns any failure into -1, and
 * TableExists and ColumnExists turn any failure into false. GetDataTable and ExecuteScalar let
 * exceptions reach the caller.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace com.dalrodor.databaseutil
{
    /// <summary>
    /// A database reached through any ADO.NET connection type. Each call opens its own
    /// connection; SortedList keys such as "@USER_ID" become the statement's parameters.
    /// </summary>
    public class Database
    {
        private readonly Type connectionType;
        private readonly string connectionString;

        public Database(Type connectionType, string connectionString)
        {
            this.connectionType = connectionType;
            this.connectionString = connectionString;
        }

        private DbConnection OpenConnection()
        {
            // The type needs a public parameterless constructor, and a type that is not a
            // DbConnection fails on the cast.
            DbConnection connection = (DbConnection)Activator.CreateInstance(connectionType);
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, SortedList parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
            {
                // A SortedList yields its entries in key order. Each key must be a string, or the
                // cast below throws.
                foreach (DictionaryEntry entry in parameters)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = (string)entry.Key;
                    // A null value is sent as DBNull, so the provider binds SQL NULL.
                    parameter.Value = entry.Value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        /// <summary>True when the table can be selected from.</summary>
        public bool TableExists(string table)
        {
            // A missing table, a bad name and a failed connection all give false alike.
            return GetColumns(table) != null;
        }

        /// <summary>True when the table has the column.</summary>
        public bool ColumnExists(string table, string column)
        {
            DataColumnCollection columns = GetColumns(table);
            return columns != null && columns.Contains(column);
        }

        private DataColumnCollection GetColumns(string table)
        {
            try
            {
                // WHERE 1=0 returns no rows but still loads the column schema. The table name is
                // joined into the text, not bound as a parameter.
                return GetDataTableOrThrow("SELECT * FROM " + table + " WHERE 1=0", null).Columns;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Rows affected, or -1 on any error.</summary>
        public int ExecuteSQL(string sql, SortedList parameters)
        {
            try
            {
                // The using blocks dispose the command, then the connection, even when the
                // statement throws.
                using (DbConnection connection = OpenConnection())
                using (DbCommand command = CreateCommand(connection, sql, parameters))
                    return command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>The rows of a query.</summary>
        public DataTable GetDataTable(string sql, SortedList parameters)
        {
            // Unlike ExecuteSQL, this lets a failed connection or query throw.
            return GetDataTableOrThrow(sql, parameters);
        }

        private DataTable GetDataTableOrThrow(string sql, SortedList parameters)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, sql, parameters))
            using (DbDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                // Load reads every row before the reader and connection are disposed, so the table
                // stays usable afterwards.
                table.Load(reader);
                return table;
            }
        }

        /// <summary>The first column of the first row; null for DBNull or no row.</summary>
        public object ExecuteScalar(string sql, SortedList parameters)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, sql, parameters))
            {
                object result = command.ExecuteScalar();
                // A query with no rows already gives null, so both cases reach the caller as null.
                return result == DBNull.Value ? null : result;
            }
        }
    }
}
