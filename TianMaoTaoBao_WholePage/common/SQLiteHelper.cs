using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace TianMaoTaoBao_WholePage.common
{
    public static class SQLiteHelper
    {
        /// <summary>
        /// Runs a select on the SQLite file and returns its rows.
        /// </summary>
        public static DataTable QueryData(string sql, string file)
        {
            DataTable dt = new DataTable();
            using (SqliteConnection conn = Open(file))
            using (SqliteDataAdapter da = new SqliteDataAdapter(sql, conn))
            {
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Runs an insert, update or delete on the SQLite file and returns the rows it changed.
        /// </summary>
        public static int CUDData(string sql, string file)
        {
            using (SqliteConnection conn = Open(file))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open(string file)
        {
            // The callers build paths with '\\', which native SQLite does not map.
            SqliteConnection conn = new SqliteConnection("Data Source=" + file.Replace('\\', Path.DirectorySeparatorChar));
            conn.Open();
            return conn;
        }
    }
}
