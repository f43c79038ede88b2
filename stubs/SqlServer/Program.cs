// Stand-in for Microsoft SQL Server, which cannot be had here. It speaks just enough TDS 7.4
// for Mono's SqlClient (prelogin without encryption, login, SQL batches and RPC calls) and
// hands the SQL to SQLite, with the database file attached as schema "dbo".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace TalmeLio.Stubs
{
    public static class Program
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        private static string dbFile = "talmelio.db";

        public static void Main(string[] args)
        {
            int port = 1433;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--db") dbFile = args[i + 1];
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            dbFile = Path.GetFullPath(dbFile);
            bool isNew = !File.Exists(dbFile);
            using (SqliteConnection db = OpenDb())
            {
                Exec(db, "CREATE TABLE IF NOT EXISTS dbo.Procedures (Name TEXT PRIMARY KEY COLLATE NOCASE, Body TEXT)");
                if (isNew) RunSchema(db);
            }
            foreach (IPAddress address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
            {
                try
                {
                    var listener = new TcpListener(address, port);
                    listener.Start();
                    new Thread(() => Accept(listener)).Start();
                }
                catch (SocketException) when (address.Equals(IPAddress.IPv6Loopback))
                {
                    // No IPv6 on this machine: 127.0.0.1 is enough.
                }
            }
            Console.WriteLine("SQL Server stand-in listening on port " + port + ", database " + dbFile);
        }

        private static SqliteConnection OpenDb()
        {
            var db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            Exec(db, "ATTACH DATABASE @p0 AS dbo", dbFile);
            return db;
        }

        private static object Exec(SqliteConnection db, string sql, params object[] args)
        {
            using (var cmd = new SqliteCommand(sql, db))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }

        // Tables are created in SQLite; procedures are kept as text in dbo.Procedures.
        private static void RunSchema(SqliteConnection db)
        {
            string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
            foreach (string batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Match m = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\S+).*?\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (m.Success) Exec(db, "INSERT INTO dbo.Procedures (Name, Body) VALUES (@p0, @p1)", ProcName(m.Groups[1].Value), m.Groups[2].Value.Trim());
                else if (batch.Trim() != "") Exec(db, batch);
            }
        }

        private static string ProcName(string name)
        {
            name = name.Replace("[", "").Replace("]", "");
            return name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;
        }

        private static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (SqliteConnection db = OpenDb())
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        var w = new BinaryWriter(new MemoryStream());
                        try
                        {
                            if (type == 0x12) PreLogin(w);
                            else if (type == 0x10) Login(w, message);
                            else if (type == 0x01) Batch(w, db, message);
                            else if (type == 0x03) Rpc(w, db, message);
                            else if (type == 0x06) Done(w, 0xFD, 0x20, 0, 0); // attention acknowledged
                            else throw new NotSupportedException("TDS message type " + type + " is not supported.");
                        }
                        catch (Exception e) when (!(e is IOException))
                        {
                            w = new BinaryWriter(new MemoryStream());
                            Token(w, 0xAA, t =>
                            {
                                t.Write(50000);
                                t.Write((byte)1);
                                t.Write((byte)16);
                                UsVarchar(t, e.Message);
                                BVarchar(t, "TalmeLio");
                                BVarchar(t, "");
                                t.Write(1);
                            });
                            Done(w, (byte)(type == 0x03 ? 0xFE : 0xFD), 0x02, 0, 0);
                        }
                        Send(stream, ((MemoryStream)w.BaseStream).ToArray());
                    }
                }
                catch (IOException)
                {
                    // Client went away.
                }
            }
        }

        // Joins packets up to the one with the end-of-message bit; other status bits
        // (reset connection and the like) are ignored.
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                stream.ReadExactly(header);
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body);
                if ((header[1] & 1) != 0) return message.ToArray();
            }
        }

        private static void Send(Stream stream, byte[] data)
        {
            int pos = 0;
            for (int id = 1; ; id++)
            {
                int n = Math.Min(PacketSize - 8, data.Length - pos);
                bool last = pos + n == data.Length;
                var packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 51;
                packet[6] = (byte)id;
                Buffer.BlockCopy(data, pos, packet, 8, n);
                stream.Write(packet);
                pos += n;
                if (last) return;
            }
        }

        private static void PreLogin(BinaryWriter w)
        {
            // VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte): not supported.
            w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 11, 0, 0x0C, 0x38, 0, 0, 0x02 });
        }

        private static void Login(BinaryWriter w, byte[] login)
        {
            string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            EnvChange(w, 1, database == "" ? "master" : database, "master");
            Token(w, 0xE3, t =>
            {
                t.Write((byte)7);
                t.Write((byte)Collation.Length);
                t.Write(Collation);
                t.Write((byte)0);
            });
            EnvChange(w, 4, PacketSize.ToString(), PacketSize.ToString());
            Token(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new byte[] { 0x74, 0, 0, 0x04 });
                BVarchar(t, "Microsoft SQL Server");
                t.Write(new byte[] { 11, 0, 0x0C, 0x38 });
            });
            Done(w, 0xFD, 0, 0, 0);
        }

        private static void Batch(BinaryWriter w, SqliteConnection db, byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            Execute(w, db, sql, new List<KeyValuePair<string, object>>(), 0xFD);
        }

        // Procedure by name, or sp_executesql (ProcID 10): statement, declarations, then the named parameters.
        private static void Rpc(BinaryWriter w, SqliteConnection db, byte[] message)
        {
            var r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(r.ReadInt32() - 4);
            int length = r.ReadUInt16();
            string name = length == 0xFFFF ? "#" + r.ReadUInt16() : Chars(r, length);
            r.ReadUInt16();
            var args = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string paramName = Chars(r, r.ReadByte());
                r.ReadByte();
                args.Add(new KeyValuePair<string, object>(paramName, ReadValue(r)));
            }
            string sql;
            if (name == "#10" || ProcName(name).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                sql = (string)args[0].Value;
                args.RemoveRange(0, Math.Min(2, args.Count));
            }
            else
            {
                sql = Exec(db, "SELECT Body FROM dbo.Procedures WHERE Name = @p0", ProcName(name)) as string;
                if (sql == null) throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            }
            Execute(w, db, sql, args, 0xFE);
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                {
                    r.ReadByte();
                    byte[] b = r.ReadBytes(r.ReadByte());
                    switch (b.Length)
                    {
                        case 0: return null;
                        case 1: return b[0];
                        case 2: return BitConverter.ToInt16(b);
                        case 4: return type == 0x6D ? (object)BitConverter.ToSingle(b) : BitConverter.ToInt32(b);
                        default: return type == 0x6D ? (object)BitConverter.ToDouble(b) : BitConverter.ToInt64(b);
                    }
                }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                {
                    r.ReadBytes(2);
                    byte scale = r.ReadByte();
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    int sign = r.ReadByte() == 1 ? 1 : -1;
                    return sign * (double)new BigInteger(r.ReadBytes(n - 1), true) / Math.Pow(10, scale);
                }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                {
                    int max = r.ReadUInt16();
                    r.ReadBytes(5);
                    var b = new MemoryStream();
                    if (max == 0xFFFF)
                    {
                        if (r.ReadUInt64() == ulong.MaxValue) return null;
                        for (int chunk; (chunk = r.ReadInt32()) != 0; ) b.Write(r.ReadBytes(chunk));
                    }
                    else
                    {
                        int n = r.ReadUInt16();
                        if (n == 0xFFFF) return null;
                        b.Write(r.ReadBytes(n));
                    }
                    Encoding encoding = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252);
                    return encoding.GetString(b.ToArray());
                }
                default:
                    throw new NotSupportedException("TDS parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        private static void Execute(BinaryWriter w, SqliteConnection db, string sql, List<KeyValuePair<string, object>> args, byte doneToken)
        {
            Match top = Regex.Match(sql, @"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success) sql = top.Groups[1].Value + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
            var names = new List<string>();
            var rows = new List<object[]>();
            int affected;
            using (var cmd = new SqliteCommand(sql, db))
            {
                foreach (KeyValuePair<string, object> arg in args) cmd.Parameters.AddWithValue(arg.Key, arg.Value ?? DBNull.Value);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    for (int c = 0; c < reader.FieldCount; c++) names.Add(reader.GetName(c));
                    while (reader.Read())
                    {
                        var row = new object[names.Count];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    affected = reader.RecordsAffected;
                }
            }
            if (names.Count == 0)
            {
                Done(w, doneToken, 0x10, 0, affected);
                return;
            }

            // Column type from the values: any text makes NVARCHAR(MAX), else any real FLTN 8, else INTN 8.
            var types = new byte[names.Count];
            for (int c = 0; c < names.Count; c++)
            {
                types[c] = 0x26;
                foreach (object[] row in rows)
                {
                    if (row[c] is string || row[c] is byte[]) types[c] = 0xE7;
                    else if (row[c] is double && types[c] == 0x26) types[c] = 0x6D;
                }
            }
            w.Write((byte)0x81);
            w.Write((ushort)names.Count);
            for (int c = 0; c < names.Count; c++)
            {
                w.Write(0);
                w.Write((ushort)1); // nullable
                w.Write(types[c]);
                if (types[c] == 0xE7)
                {
                    w.Write((ushort)0xFFFF);
                    w.Write(Collation);
                }
                else w.Write((byte)8);
                BVarchar(w, names[c]);
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int c = 0; c < names.Count; c++)
                {
                    object value = row[c];
                    if (types[c] == 0xE7)
                    {
                        if (value is DBNull)
                        {
                            w.Write(ulong.MaxValue);
                            continue;
                        }
                        byte[] b = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        w.Write((ulong)b.Length);
                        if (b.Length > 0)
                        {
                            w.Write(b.Length);
                            w.Write(b);
                        }
                        w.Write(0);
                    }
                    else if (value is DBNull) w.Write((byte)0);
                    else
                    {
                        w.Write((byte)8);
                        if (types[c] == 0x26) w.Write(Convert.ToInt64(value));
                        else w.Write(Convert.ToDouble(value));
                    }
                }
            }
            Done(w, doneToken, 0x10, 0xC1, rows.Count);
        }

        private static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        private static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            Token(w, 0xE3, t =>
            {
                t.Write(type);
                BVarchar(t, newValue);
                BVarchar(t, oldValue);
            });
        }

        // Writes a token with a two-byte length ahead of its body.
        private static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            var t = new BinaryWriter(new MemoryStream());
            body(t);
            byte[] bytes = ((MemoryStream)t.BaseStream).ToArray();
            w.Write(token);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        private static void BVarchar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private static void UsVarchar(BinaryWriter w, string s)
        {
            w.Write((ushort)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private static string Chars(BinaryReader r, int count)
        {
            return Encoding.Unicode.GetString(r.ReadBytes(count * 2));
        }
    }
}
