/*
 * Stand-in for SQL Server, which can't be had here. It loads T-SQL schema files into one SQLite
 * database in memory and answers the part of TDS that System.Data.SqlClient uses: PRELOGIN without
 * encryption, LOGIN7 (any login) and RPC calls of the stored procedures that the files create.
 * Usage: SqlServer <port> <file.sql> ...   (listens on 127.0.0.1)
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

class Procedure
{
	public List<string> Params;
	public string Body;
}

class Result
{
	public List<string> Names;
	public List<char> Types;	// 'i' int, 'b' bit, 'd' datetime, 's' nvarchar
	public List<object[]> Rows = new List<object[]>();
	public long Count;
}

static class Program
{
	const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	static readonly DateTime Epoch = new DateTime(1900, 1, 1);
	static readonly Dictionary<string, Procedure> procs = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
	static readonly object dbLock = new object();
	static SqliteConnection db;

	static void Main(string[] args)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		db = new SqliteConnection("Data Source=:memory:");
		db.Open();
		db.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
		db.CreateFunction("YEAR", (string d) => d == null ? (int?)null : ParseDate(d).Year);
		db.CreateFunction("MONTH", (string d) => d == null ? (int?)null : ParseDate(d).Month);
		foreach (string file in args.Skip(1))
			Load(File.ReadAllText(file));

		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", " + procs.Count + " procedures");
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}
	}

	static DateTime ParseDate(string s)
	{
		return DateTime.Parse(s, CultureInfo.InvariantCulture);
	}

	// Batches are split on lines that say GO; a CREATE PROCEDURE batch is kept, any other runs.
	static void Load(string sql)
	{
		foreach (string batch in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
		{
			Match m = Regex.Match(batch, @"\bCREATE\s+PROC(?:EDURE)?\s+(?:dbo\.)?(\w+)(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (m.Success)
				procs[m.Groups[1].Value] = new Procedure
				{
					Params = Regex.Matches(m.Groups[2].Value, @"@\w+").Select(p => p.Value.ToLowerInvariant()).ToList(),
					Body = Regex.Replace(m.Groups[3].Value, @"@\w+", p => p.Value.ToLowerInvariant())
				};
			else if (batch.Trim() != "")
				lock (dbLock) Run(batch, null);
		}
	}

	static IEnumerable<string> Statements(string sql)
	{
		bool quoted = false;
		int start = 0;
		for (int i = 0; i < sql.Length; i++)
		{
			if (sql[i] == '\'') quoted = !quoted;
			else if (sql[i] == ';' && !quoted)
			{
				yield return sql.Substring(start, i - start);
				start = i + 1;
			}
		}
		yield return sql.Substring(start);
	}

	// T-SQL to SQLite: an IDENTITY int is the row id, TOP (n) becomes LIMIT n.
	static string Translate(string stmt)
	{
		stmt = Regex.Replace(stmt, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
		// Only the first TOP of a statement becomes a LIMIT, added at the statement's end, so a
		// TOP inside a subquery does not behave as it does in SQL Server.
		Match top = Regex.Match(stmt, @"\bTOP\s*(?:\(\s*(@?\w+)\s*\)|(@?\w+))", RegexOptions.IgnoreCase);
		if (top.Success)
			stmt = stmt.Remove(top.Index, top.Length) + " LIMIT " + top.Groups[1].Value + top.Groups[2].Value;
		return stmt;
	}

	static char TypeOf(string declared)
	{
		declared = declared.ToLowerInvariant();
		if (declared.Contains("int")) return 'i';
		if (declared == "bit") return 'b';
		if (declared.Contains("date")) return 'd';
		return 's';
	}

	static List<Result> Run(string sql, Dictionary<string, object> args)
	{
		List<Result> results = new List<Result>();
		foreach (string stmt in Statements(sql))
		{
			if (stmt.Trim() == "") continue;
			using (SqliteCommand cmd = db.CreateCommand())
			{
				cmd.CommandText = Translate(stmt);
				if (args != null)
					foreach (Match p in Regex.Matches(cmd.CommandText, @"@\w+"))
						if (!cmd.Parameters.Contains(p.Value))
							cmd.Parameters.AddWithValue(p.Value, args.TryGetValue(p.Value, out object v) && v != null ? v : DBNull.Value);
				using (SqliteDataReader r = cmd.ExecuteReader())
				{
					Result res = new Result { Count = r.RecordsAffected };
					if (r.FieldCount > 0)
					{
						res.Names = new List<string>();
						res.Types = new List<char>();
						for (int i = 0; i < r.FieldCount; i++)
						{
							res.Names.Add(r.GetName(i));
							res.Types.Add(TypeOf(r.GetDataTypeName(i)));
						}
						while (r.Read())
						{
							object[] row = new object[r.FieldCount];
							for (int i = 0; i < row.Length; i++)
								row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
							res.Rows.Add(row);
						}
						res.Count = res.Rows.Count;
					}
					results.Add(res);
				}
			}
		}
		return results;
	}

	static void Serve(TcpClient client)
	{
		using (client)
		{
			NetworkStream s = client.GetStream();
			try
			{
				while (true)
				{
					byte[] msg;
					int type = ReadMessage(s, out msg);
					if (type < 0) return;
					MemoryStream buf = new MemoryStream();
					BinaryWriter o = new BinaryWriter(buf);
					// Messages other than prelogin, login and RPC, a SQL text batch among them,
					// get only an empty DONE and run nothing, whereas SQL Server would execute the
					// batch.
					if (type == 0x12) Prelogin(o);
					else if (type == 0x10) Login(o);
					else if (type == 0x03) Rpc(msg, o);
					else Done(o, 0xFD, type == 0x06 ? 0x0020 : 0, 0);
					Send(s, buf.ToArray());
				}
			}
			catch (IOException) { }
		}
	}

	static bool ReadFull(Stream s, byte[] b)
	{
		for (int n = 0, k; n < b.Length; n += k)
			if ((k = s.Read(b, n, b.Length - n)) == 0) return false;
		return true;
	}

	// A message may span packets: payloads are appended until a packet has status bit 0x01.
	static int ReadMessage(Stream s, out byte[] msg)
	{
		MemoryStream payload = new MemoryStream();
		byte[] head = new byte[8];
		msg = null;
		while (true)
		{
			if (!ReadFull(s, head)) return -1;
			byte[] body = new byte[(head[2] << 8 | head[3]) - 8];
			if (!ReadFull(s, body)) return -1;
			payload.Write(body, 0, body.Length);
			if ((head[1] & 0x01) != 0) break;
		}
		msg = payload.ToArray();
		return head[0];
	}

	static void Send(Stream s, byte[] data)
	{
		byte id = 1;
		for (int off = 0; off < data.Length || off == 0; id++)
		{
			int n = Math.Min(4088, data.Length - off);
			bool last = off + n >= data.Length;
			byte[] packet = new byte[n + 8];
			packet[0] = 0x04;
			packet[1] = (byte)(last ? 1 : 0);
			packet[2] = (byte)((n + 8) >> 8);
			packet[3] = (byte)(n + 8);
			packet[6] = id;
			Array.Copy(data, off, packet, 8, n);
			s.Write(packet, 0, packet.Length);
			off += n;
			if (last) break;
		}
	}

	static void Prelogin(BinaryWriter o)
	{
		// VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS; offsets from payload start
		o.Write(new byte[] {
			0x00, 0, 26, 0, 6,  0x01, 0, 32, 0, 1,  0x02, 0, 33, 0, 1,  0x03, 0, 34, 0, 0,  0x04, 0, 34, 0, 1,  0xFF,
			0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00,  0x02,  0x00,  0x00 });
	}

	static void BVarChar(BinaryWriter o, string s)
	{
		o.Write((byte)s.Length);
		o.Write(Encoding.Unicode.GetBytes(s));
	}

	// A token with a two-byte length before its body.
	static void Token(BinaryWriter o, byte token, Action<BinaryWriter> body)
	{
		MemoryStream b = new MemoryStream();
		body(new BinaryWriter(b));
		o.Write(token);
		o.Write((ushort)b.Length);
		o.Write(b.ToArray());
	}

	/// <summary>
	/// The LOGIN7 payload is never read, so any user name and password log in and the requested
	/// database is ignored, whereas SQL Server checks the credentials.
	/// </summary>
	static void Login(BinaryWriter o)
	{
		Token(o, 0xE3, w => { w.Write((byte)1); BVarChar(w, "master"); BVarChar(w, "master"); });
		Token(o, 0xE3, w => { w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0); });
		Token(o, 0xE3, w => { w.Write((byte)4); BVarChar(w, "4096"); BVarChar(w, "4096"); });
		Token(o, 0xAD, w => {
			w.Write((byte)1);
			w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarChar(w, "Microsoft SQL Server");
			w.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
		});
		Done(o, 0xFD, 0, 0);
	}

	static void Done(BinaryWriter o, byte token, int status, long count)
	{
		o.Write(token);
		o.Write((ushort)status);
		o.Write((ushort)0xC1);
		o.Write(count);
	}

	static void Rpc(byte[] msg, BinaryWriter o)
	{
		int pos = BitConverter.ToInt32(msg, 0);
		int nameLength = BitConverter.ToUInt16(msg, pos);
		string name = Encoding.Unicode.GetString(msg, pos + 2, nameLength * 2);
		pos += 2 + nameLength * 2 + 2;
		Dictionary<string, object> sent = new Dictionary<string, object>();
		while (pos < msg.Length)
		{
			int n = msg[pos++];
			string param = Encoding.Unicode.GetString(msg, pos, n * 2).ToLowerInvariant();
			pos += n * 2 + 1;
			sent[param] = ReadValue(msg, ref pos);
		}

		Procedure proc;
		List<Result> results;
		try
		{
			if (!procs.TryGetValue(name, out proc))
				throw new Exception("Could not find stored procedure '" + name + "'.");
			// A parameter the client did not send is bound as NULL and declared defaults are never
			// applied, where SQL Server fails the call when a parameter without a default is
			// missing. Sent parameters that the procedure does not declare are dropped instead of
			// raising an error.
			Dictionary<string, object> args = proc.Params.ToDictionary(p => p, p => sent.TryGetValue(p, out object v) ? v : null);
			lock (dbLock) results = Run(proc.Body, args);
		}
		catch (Exception e)
		{
			Console.WriteLine(name + ": " + e.Message);
			// Every failure, an unknown procedure included, comes back as error number 50000 at
			// severity 16 with the SQLite or local message, not with SQL Server's own numbers and
			// texts.
			Token(o, 0xAA, w => {
				w.Write(50000);
				w.Write((byte)1);
				w.Write((byte)16);
				w.Write((ushort)e.Message.Length);
				w.Write(Encoding.Unicode.GetBytes(e.Message));
				BVarChar(w, "standin");
				BVarChar(w, name);
				w.Write(1);
			});
			Done(o, 0xFE, 0x0002, 0);
			return;
		}
		foreach (Result r in results)
		{
			if (r.Names != null) WriteResultSet(o, r);
			Done(o, 0xFF, 0x0011, r.Count);
		}
		// The return status is always 0, where SQL Server would send the value given by the
		// procedure's RETURN.
		o.Write((byte)0x79);
		o.Write(0);
		Done(o, 0xFE, 0, 0);
	}

	// TYPE_INFO then value, for the types that the project's calls send.
	static object ReadValue(byte[] msg, ref int pos)
	{
		byte type = msg[pos++];
		if (type == 0x26 || type == 0x68 || type == 0x6F)
		{
			int len = msg[pos + 1];
			pos += 2 + len;
			int at = pos - len;
			if (len == 0) return null;
			if (type == 0x6F)
				return Epoch.AddDays(BitConverter.ToInt32(msg, at)).AddMilliseconds(BitConverter.ToUInt32(msg, at + 4) * 10 / 3.0).ToString(DateFormat, CultureInfo.InvariantCulture);
			if (len == 8) return BitConverter.ToInt64(msg, at);
			if (len == 4) return (long)BitConverter.ToInt32(msg, at);
			if (len == 2) return (long)BitConverter.ToInt16(msg, at);
			return (long)msg[at];
		}
		if (type == 0xE7 || type == 0xA7)
		{
			Encoding enc = type == 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(1252);
			int max = BitConverter.ToUInt16(msg, pos);
			pos += 2 + 5;
			MemoryStream text = new MemoryStream();
			if (max == 0xFFFF)
			{
				if (BitConverter.ToUInt64(msg, pos) == ulong.MaxValue) { pos += 8; return null; }
				pos += 8;
				for (int chunk; (chunk = BitConverter.ToInt32(msg, pos)) != 0; pos += chunk)
					text.Write(msg, pos += 4, chunk);
				pos += 4;
			}
			else
			{
				int len = BitConverter.ToUInt16(msg, pos);
				pos += 2;
				if (len == 0xFFFF) return null;
				text.Write(msg, pos, len);
				pos += len;
			}
			return enc.GetString(text.ToArray());
		}
		// Any other parameter type ends the connection, because Serve closes it on IOException,
		// while SQL Server would accept such parameters.
		throw new IOException("parameter type 0x" + type.ToString("X2") + " is not supported");
	}

	static void WriteResultSet(BinaryWriter o, Result r)
	{
		o.Write((byte)0x81);
		o.Write((ushort)r.Names.Count);
		for (int i = 0; i < r.Names.Count; i++)
		{
			o.Write(0);
			o.Write((ushort)1);
			switch (r.Types[i])
			{
				case 'i': o.Write(new byte[] { 0x26, 4 }); break;
				case 'b': o.Write(new byte[] { 0x68, 1 }); break;
				case 'd': o.Write(new byte[] { 0x6F, 8 }); break;
				default: o.Write(new byte[] { 0xE7, 0xFF, 0xFF }); o.Write(Collation); break;
			}
			BVarChar(o, r.Names[i]);
		}
		foreach (object[] row in r.Rows)
		{
			o.Write((byte)0xD1);
			for (int i = 0; i < row.Length; i++)
			{
				object v = row[i];
				switch (r.Types[i])
				{
					case 'i':
						if (v == null) o.Write((byte)0);
						else { o.Write((byte)4); o.Write(Convert.ToInt32(v)); }
						break;
					case 'b':
						if (v == null) o.Write((byte)0);
						else { o.Write((byte)1); o.Write((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); }
						break;
					case 'd':
						if (v == null) { o.Write((byte)0); break; }
						DateTime d = ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture));
						o.Write((byte)8);
						o.Write((int)(d.Date - Epoch).TotalDays);
						o.Write((uint)Math.Round((d - d.Date).TotalMilliseconds * 3 / 10));
						break;
					default:
						if (v == null) { o.Write(ulong.MaxValue); break; }
						byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
						o.Write((ulong)text.Length);
						if (text.Length > 0) { o.Write(text.Length); o.Write(text); }
						o.Write(0);
						break;
				}
			}
		}
	}
}
