// Stand-in for SQL Server: one client connection (login, SQL batches, RPC, transaction manager requests) over a SQLite file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    partial class Session
    {
        static long vrsTransactionIds;
        readonly TcpClient client; readonly string folder;
        Stream stream; TdsWriter w = new TdsWriter();
        public string Database; string loginDatabase;
        public SqliteConnection Db;
        int tranCount; byte[] tranId = new byte[8];
        bool noCount;
        object identity = DBNull.Value; long rowCount;

        public Session(TcpClient c, string dataFolder) { client = c; folder = dataFolder; }

        public void Run()
        {
            try
            {
                stream = client.GetStream();
                while (TdsReader.ReadMessage(stream, out byte type, out byte status, out byte[] payload))
                {
                    // Reset restores only NOCOUNT, the login database and, unless status bit 0x10
                    // is set, the open transaction. Temp tables and other SET options survive,
                    // whereas SQL Server's connection reset clears them.
                    if ((status & 0x18) != 0) Reset((status & 0x10) == 0);
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(payload)) return; break;
                        case 0x01: Batch(payload); break;
                        case 0x03: Rpc(payload); break;
                        case 0x0E: TransactionRequest(payload); break;
                        // Attention is only acknowledged here. Messages are handled one at a time,
                        // so it is read only after the earlier request has finished, and nothing
                        // is cancelled.
                        case 0x06: w.Done(0xFD, TdsWriter.DoneAttn, 0, 0); break;
                        default: Error(new SqlError(4002, "Unsupported TDS message type " + type)); w.Done(0xFD, TdsWriter.DoneError, 0, 0); break;
                    }
                    w.Flush(stream);
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally
            {
                if (Db != null) { try { if (tranCount > 0) Exec("ROLLBACK"); } catch { } Db.Dispose(); }
                client.Close();
            }
        }

        #region Login and databases
        void PreLogin()
        {
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++) { w.Byte((byte)i); w.Byte((byte)(off >> 8)); w.Byte((byte)off); w.Byte(0); w.Byte((byte)opts[i].Length); off += opts[i].Length; }
            w.Byte(0xFF);
            foreach (var o in opts) w.Bytes(o);
        }

        bool Login(byte[] p)
        {
            var r = new TdsReader(p);
            r.Pos = 8; int packetSize = r.Int();
            Func<int, string> field = at => { r.Pos = at; int off = r.UShort(), len = r.UShort(); r.Pos = off; return r.Ucs2(len); };
            // Only the user and database names are read, and the password is never checked, so any
            // login succeeds when the database exists. SQL Server authenticates the login.
            string user = field(40), db = field(68);
            if (db == "") db = "master";
            if (packetSize >= 512 && packetSize <= 32767) w.PacketSize = packetSize;
            try { Open(db); }
            catch (SqlError e)
            {
                w.Message(true, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.");
                w.Message(true, 18456, 1, 14, "Login failed for user '" + user + "'.");
                w.Done(0xFD, TdsWriter.DoneError, 0, 0);
                w.Flush(stream);
                return false;
            }
            loginDatabase = Database;
            w.EnvChange(1, Database, "master");
            w.EnvChange(7, SqlType.DefaultCollation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, w.PacketSize.ToString(), "4096");
            w.Token(0xAD, () => { w.Byte(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 }); w.BVarChar("Microsoft SQL Server"); w.Bytes(new byte[] { 15, 0, 7, 0xD0 }); });
            w.Done(0xFD, 0, 0, 0);
            return true;
        }

        /// <summary>Path of a database file, matched case-insensitively; null when there is none.</summary>
        public static string FindDatabase(string folder, string name)
        {
            return Directory.GetFiles(folder, "*.db").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        public static SqliteConnection Connect(string path)
        {
            var c = new SqliteConnection("Data Source=" + path + ";Pooling=False;Default Timeout=30;Journal Mode=WAL;Synchronous=Normal");
            c.Open();
            using (var cmd = new SqliteCommand("PRAGMA busy_timeout=30000; " +
                "CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, def TEXT)", c)) cmd.ExecuteNonQuery();
            return c;
        }

        void Open(string name)
        {
            string path = FindDatabase(folder, name);
            if (path == null) throw new SqlError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (Db != null) Db.Dispose();
            Db = Connect(path);
            Database = Path.GetFileNameWithoutExtension(path);
            // These temp views give only a few of the columns of SQL Server's catalog and
            // information_schema views, and every object is reported in schema dbo.
            Exec("CREATE TEMP TABLE sys_databases (name TEXT COLLATE NOCASE, database_id INTEGER);" +
                "CREATE TEMP VIEW sys_objects AS SELECT rowid AS object_id, name COLLATE NOCASE AS name, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type," +
                " CASE type WHEN 'view' THEN 'VIEW' ELSE 'USER_TABLE' END AS type_desc FROM main.sqlite_master WHERE type IN ('table','view')" +
                " AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' UNION ALL SELECT 1000000 + rowid, name, 'P', 'SQL_STORED_PROCEDURE' FROM main.__procs;" +
                "CREATE TEMP VIEW sys_tables AS SELECT object_id, name FROM sys_objects WHERE type = 'U';" +
                "CREATE TEMP VIEW sys_views AS SELECT object_id, name FROM sys_objects WHERE type = 'V';" +
                "CREATE TEMP VIEW sys_procedures AS SELECT object_id, name FROM sys_objects WHERE type = 'P';" +
                "CREATE TEMP VIEW sys_sysobjects AS SELECT object_id AS id, name, type AS xtype, type FROM sys_objects;" +
                "CREATE TEMP VIEW sys_columns AS SELECT o.object_id, p.name COLLATE NOCASE AS name, p.cid + 1 AS column_id FROM sys_objects o JOIN pragma_table_info(o.name) p WHERE o.type IN ('U','V');" +
                "CREATE TEMP VIEW information_schema_tables AS SELECT '" + Database + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME," +
                " CASE type WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sys_objects WHERE type IN ('U','V');" +
                "CREATE TEMP VIEW information_schema_columns AS SELECT 'dbo' AS TABLE_SCHEMA, o.name AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME," +
                " p.type AS DATA_TYPE, p.cid + 1 AS ORDINAL_POSITION, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE FROM sys_objects o JOIN pragma_table_info(o.name) p WHERE o.type IN ('U','V');" +
                "CREATE TEMP VIEW information_schema_routines AS SELECT name AS ROUTINE_NAME, 'dbo' AS ROUTINE_SCHEMA, 'PROCEDURE' AS ROUTINE_TYPE FROM main.__procs;");
        }

        /// <summary>Creates a database that does not exist yet and runs the scripts in it (batches split at GO lines).</summary>
        public static bool CreateFromScripts(string folder, string name, IEnumerable<string> scripts)
        {
            if (FindDatabase(folder, name) != null) return true;
            var s = new Session(null, folder);
            s.CreateDatabase(name); s.Open(name);
            try
            {
                foreach (var f in scripts)
                    foreach (var batch in System.Text.RegularExpressions.Regex.Split(File.ReadAllText(f), @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        s.Run(Parser.Parse(batch), new Scope(), false);
                return true;
            }
            catch (Exception e) { Console.Error.WriteLine(name + ": " + e.Message + " [" + s.lastSql + "]"); return false; }
            finally { s.Db.Dispose(); }
        }

        void Use(string name)
        {
            if (tranCount > 0) throw new SqlError(226, "USE statement not allowed within multi-statement transaction.");
            string old = Database; Open(name);
            w.EnvChange(1, Database, old);
            w.Message(false, 5701, 1, 0, "Changed database context to '" + Database + "'.");
        }

        void CreateDatabase(string name)
        {
            if (FindDatabase(folder, name) != null) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            Connect(Path.Combine(folder, name + ".db")).Dispose();
        }

        void DropDatabase(string name)
        {
            string path = FindDatabase(folder, name);
            if (path == null) throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            // The files are deleted without checking whether other sessions have the database
            // open, whereas SQL Server refuses with error 3702 while a database is in use.
            foreach (var f in new[] { path, path + "-wal", path + "-shm" }) if (File.Exists(f)) File.Delete(f);
        }

        void RefreshDatabases()
        {
            Exec("DELETE FROM sys_databases");
            int id = 1;
            foreach (var f in new[] { "master" }.Concat(Directory.GetFiles(folder, "*.db").Select(Path.GetFileNameWithoutExtension).Where(n => n != "master").OrderBy(n => n)))
                using (var c = new SqliteCommand("INSERT INTO sys_databases VALUES (@n, @i)", Db)) { c.Parameters.AddWithValue("@n", f); c.Parameters.AddWithValue("@i", id++); c.ExecuteNonQuery(); }
        }

        void Reset(bool dropTransaction)
        {
            if (dropTransaction && tranCount > 0) { try { Exec("ROLLBACK"); } catch { } tranCount = 0; }
            noCount = false;
            if (Database != loginDatabase && tranCount == 0) { string old = Database; Open(loginDatabase); w.EnvChange(1, Database, old); }
            w.EnvChange(18, new byte[0], new byte[0]);
        }

        void Exec(string sql) { lastSql = sql; using (var c = new SqliteCommand(sql, Db)) c.ExecuteNonQuery(); }

        /// <summary>Declared types of a table's columns by name, in column order (none when there is no such table).</summary>
        public List<KeyValuePair<string, string>> ColumnTypes(string table)
        {
            var r = new List<KeyValuePair<string, string>>();
            using (var c = new SqliteCommand("SELECT name, type FROM pragma_table_info(@t)", Db))
            {
                c.Parameters.AddWithValue("@t", table);
                using (var rd = c.ExecuteReader()) while (rd.Read()) r.Add(new KeyValuePair<string, string>(rd.GetString(0), rd.GetString(1)));
            }
            return r;
        }
        #endregion

        #region Transactions
        void Begin()
        {
            if (tranCount++ > 0) return;
            Exec("BEGIN IMMEDIATE");
            tranId = BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref vrsTransactionIds));
            w.EnvChange(8, tranId, new byte[0]);
        }

        void Commit(bool all = false)
        {
            if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (all) tranCount = 1;
            if (--tranCount > 0) return;
            Exec("COMMIT");
            w.EnvChange(9, new byte[0], tranId);
        }

        void Rollback()
        {
            if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            tranCount = 0;
            try { Exec("ROLLBACK"); } catch (SqliteException) { }
            w.EnvChange(10, new byte[0], tranId);
        }

        void TransactionRequest(byte[] p)
        {
            var r = new TdsReader(p); r.Pos = r.Int();
            int request = r.UShort();
            try
            {
                switch (request)
                {
                    case 5: r.Byte(); Begin(); break;
                    case 7: case 8:
                        {
                            r.BVarChar(); byte flags = r.Eof ? (byte)0 : r.Byte();
                            if (request == 7) Commit(true); else Rollback();
                            if ((flags & 1) != 0) { r.Byte(); Begin(); }
                            break;
                        }
                    case 9: Exec("SAVEPOINT \"" + r.BVarChar() + "\""); break;
                    default: throw new SqlError(8525, "Distributed transactions are not supported by this server.");
                }
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(e); w.Done(0xFD, TdsWriter.DoneError, 0, 0); }
        }
        #endregion

        #region Requests
        void Batch(byte[] p)
        {
            int skip = BitConverter.ToInt32(p, 0);
            string sql = Encoding.Unicode.GetString(p, skip, p.Length - skip);
            try
            {
                var scope = new Scope();
                Run(Parser.Parse(sql), scope, false);
                w.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { Error(e); w.Done(0xFD, TdsWriter.DoneError, 0, 0); }
        }

        class RpcParam { public string Name, Sent; public bool Output; public SqlType Type; public object Value; }

        void Rpc(byte[] p)
        {
            var r = new TdsReader(p); r.Pos = r.Int();
            while (!r.Eof)
            {
                int nameLen = r.UShort();
                // Procedure id 10 is the only one known, taken as sp_executesql. Any other id
                // becomes the name '?', whose lookup fails with error 2812, while SQL Server also
                // runs other built-in procedures by id, such as sp_prepare.
                string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Ucs2(nameLen);
                r.UShort();
                var args = new List<RpcParam>();
                while (!r.Eof && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF)
                {
                    var a = new RpcParam { Sent = r.BVarChar() }; a.Name = a.Sent.ToLowerInvariant();
                    a.Output = (r.Byte() & 1) != 0; a.Type = r.TypeInfo(); a.Value = r.Value(a.Type);
                    args.Add(a);
                }
                bool more = !r.Eof; if (more) r.Byte();
                try
                {
                    var call = args.Select(a => new Arg { Name = a.Name == "" ? null : a.Name, Value = Values.ToDb(a.Value), Output = a.Output }).ToList();
                    int status = proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) ? ExecuteSql(call) : CallProc(Translator.ObjName(proc), call);
                    w.Byte(0x79); w.Int(status);
                    for (int i = 0; i < args.Count; i++)
                    {
                        if (!args[i].Output) continue;
                        var a = args[i]; var t = a.Type.IsLong ? new SqlType(a.Type.Code == SqlType.Image ? SqlType.VarBin : SqlType.NVarChar, -1) { Collation = a.Type.Collation } : a.Type;
                        w.Byte(0xAC); w.UShort(i); w.BVarChar(a.Sent); w.Byte(1); w.Int(0); w.UShort(0x0009); w.TypeInfo(t); w.Value(t, call[i].Value);
                    }
                    w.Done(0xFE, more ? TdsWriter.DoneMore : 0, 0, 0);
                }
                catch (Exception e) { Error(e); w.Done(0xFE, TdsWriter.DoneError | (more ? TdsWriter.DoneMore : 0), 0, 0); }
            }
        }

        void Error(Exception e)
        {
            if (e is SqlError s) w.Message(true, s.Number, s.State, s.Class, s.Message);
            else if (e is SqliteException q)
            {
                string m = q.Message.Substring(q.Message.IndexOf('\n') + 1).Trim();
                if (m.StartsWith("no such table: ")) m = "Invalid object name '" + m.Substring(15) + "'.";
                else if (m.StartsWith("no such column: ")) m = "Invalid column name '" + m.Substring(16) + "'.";
                // SQLite errors are always sent with severity 16 and state 1, and the SQLite
                // statement is appended to the message text, which SQL Server's messages do not
                // carry.
                w.Message(true, Number(q.Message), 1, 16, m + " [SQLite: " + lastSql + "]");
            }
            else { Console.Error.WriteLine(e); w.Message(true, 50000, 1, 16, e.GetType().Name + ": " + e.Message); }
        }

        /// <summary>
        /// Duplicate keys from unique indexes and from primary keys both become 2627. SQL Server
        /// uses 2601 for a duplicate in a unique index that is not a constraint.
        /// </summary>
        static int Number(string m) => m.Contains("UNIQUE constraint") || m.Contains("PRIMARY KEY") ? 2627 : m.Contains("no such table") ? 208
            : m.Contains("no such column") ? 207 : m.Contains("NOT NULL constraint") ? 515 : m.Contains("syntax error") ? 102 : 50000;
        #endregion
    }
}
