// One client connection of the stand-in: its login, and each request handed on to its own MariaDB connection.
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Session(TcpClient client, string mariaDb)
{
    private const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    private MySqlConnection db;
    private bool inTransaction;
    private long transactionId;

    /// <summary>A parameter of a call: its name as the client sent it, output or not, sent as default or not, and its value.</summary>
    private sealed record Argument(string Name, bool Output, bool Default, object Value);

    /// <summary>SQL Server's error 201: input parameters of a procedure that the call did not supply.</summary>
    private sealed class NotSupplied(string procedure, IEnumerable<string> parameters) : Exception
    {
        public IEnumerable<string> Messages =>
            parameters.Select(p => $"Procedure or function '{procedure}' expects parameter '@{p}', which was not supplied.");
    }

    /// <summary>A parameter of a MariaDB procedure, from information_schema.PARAMETERS.</summary>
    private sealed record Parameter(string Name, string Mode, string Type, long? Length, int? Precision, int? Scale);

    public void Run()
    {
        var packets = new Packets(client.GetStream());
        try
        {
            for (byte[] message; (message = packets.Read(out byte type, out byte status)) != null;)
            {
                if (type == 0x12)
                {
                    packets.Write(0x04, PreLogin());
                    continue;
                }
                // a pooled connection's reset (without "keep the transaction") ends what the last user left open
                if ((status & 0x08) != 0 && (status & 0x10) == 0 && inTransaction)
                {
                    Execute("ROLLBACK");
                    inTransaction = false;
                }
                var reply = new Tokens();
                var reader = new Reader(message);
                switch (type)
                {
                    case 0x10: Login(reply); break;
                    case 0x01: reader.SkipHeaders(); Batch(reader.Rest(), [], reply); break;
                    case 0x03: reader.SkipHeaders(); Rpc(reader, reply); break;
                    case 0x0E: reader.SkipHeaders(); Transaction(reader.U16(), reply); break;
                    // SQL Server stops the running request on attention; here each request has
                    // already been answered before the next message is read, so only the
                    // acknowledgement goes back.
                    case 0x06: reply.Done(DONE, 0x20, 0, 0); break;     // attention: DONE_ATTN
                    default: reply.Error(4002, $"TDS message type {type} is not supported"); reply.Done(DONE, 0x02, 0, 0); break;
                }
                packets.Write(0x04, reply.ToArray());
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    /// <summary>PRELOGIN answer: version 15.0, encryption not supported, no instance, no MARS.</summary>
    private static byte[] PreLogin()
    {
        var r = new Tokens();
        byte[][] options = [[15, 0, 0x07, 0xD0, 0, 0], [0x02], [0x00], [0x00]];
        int offset = options.Length * 5 + 1;
        int[] ids = [0x00, 0x01, 0x02, 0x04];                 // VERSION, ENCRYPTION, INSTOPT, MARS
        for (int i = 0; i < options.Length; i++)
        {
            r.U8(ids[i]); r.U8(offset >> 8); r.U8(offset); r.U8(0); r.U8(options[i].Length);
            offset += options[i].Length;
        }
        r.U8(0xFF);
        foreach (byte[] o in options) r.Bytes(o);
        return r.ToArray();
    }

    /// <summary>Any LOGIN7 is accepted: the session opens its MariaDB connection and acknowledges.</summary>
    private void Login(Tokens reply)
    {
        try
        {
            // Error 18456 comes here only when MariaDB refuses the configured connection, with
            // MariaDB's message; SQL Server raises it for the client's own credentials, which this
            // stub never reads.
            db = new MySqlConnection(mariaDb);
            db.Open();
        }
        catch (Exception e)
        {
            reply.Error(18456, "Login failed: " + e.Message, 14);
            reply.Done(DONE, 0x02, 0, 0);
            return;
        }
        reply.EnvChange(1, db.Database, "master");
        reply.EnvChange(7, Tokens.Collation, []);
        reply.EnvChange(4, Packets.Size.ToString(), Packets.Size.ToString());
        var ack = new Tokens();
        ack.U8(1); ack.Bytes([0x74, 0x00, 0x00, 0x04]);       // SQL_TSQL, TDS 7.4
        // Always the same name and version as the PRELOGIN answer, whatever MariaDB runs.
        ack.BVarchar("Microsoft SQL Server"); ack.Bytes([15, 0, 0x07, 0xD0]);
        reply.U8(0xAD); reply.U16(ack.Length); reply.Bytes(ack.ToArray());
        reply.Done(DONE, 0, 0, 0);
    }

    /// <summary>BEGIN, COMMIT and ROLLBACK of SqlConnection.BeginTransaction on this session's MariaDB connection.</summary>
    private void Transaction(int request, Tokens reply)
    {
        byte[] id = BitConverter.GetBytes(transactionId);
        try
        {
            // Only begin, commit and rollback are served: a savepoint (request 9) or a
            // distributed-transaction request throws, and the isolation level and name that a
            // begin request carries are never read, unlike SQL Server.
            switch (request)
            {
                case 5:
                    Execute("START TRANSACTION");
                    inTransaction = true;
                    reply.EnvChange(8, BitConverter.GetBytes(++transactionId), []);
                    break;
                case 7:
                    Execute("COMMIT");
                    inTransaction = false;
                    reply.EnvChange(9, [], id);
                    break;
                case 8:
                    Execute("ROLLBACK");
                    inTransaction = false;
                    reply.EnvChange(10, [], id);
                    break;
                default: throw new NotSupportedException($"transaction request {request} is not supported");
            }
            reply.Done(DONE, 0, 0, 0);
        }
        catch (Exception e) { Fail(reply, e, DONE); }
    }

    private void Rpc(Reader r, Tokens reply)
    {
        int length = r.U16();
        // Of the procedure ids only 10 (sp_executesql) is known; others such as sp_prepare or
        // sp_execute leave an empty name, where SQL Server would run them.
        string name = length == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "") : r.Ucs(length);
        r.U16();                                              // option flags
        var args = new List<Argument>();
        while (r.More)
        {
            string argName = r.Ucs(r.U8());
            byte status = r.U8();
            args.Add(new Argument(argName, (status & 0x01) != 0, (status & 0x02) != 0, r.TypedValue()));
        }
        // Database and schema parts are dropped, so the name resolves only in MariaDB's current
        // database.
        name = Regex.Replace(name.Split('.')[^1], @"[\[\]]", "");
        name = name.Length > 64 ? name[..64] : name;
        try
        {
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                Batch((string)args[0].Value, args.Skip(2).ToList(), reply, DONEINPROC);
            else if (name.StartsWith("sp_procedure_params_", StringComparison.OrdinalIgnoreCase))
                Describe((string)args.First(a => a.Name.Equals("@procedure_name", StringComparison.OrdinalIgnoreCase)).Value, reply);
            else
                Call(name, args, reply);
            // The return status is always 0, whatever the procedure returns; SQL Server sends the
            // procedure's own RETURN value.
            reply.U8(0x79); reply.I32(0);                     // RETURNSTATUS
            reply.Done(DONEPROC, 0, 0, 0);
        }
        catch (Exception e) { Fail(reply, e, DONEPROC); }
    }

    /// <summary>Command text, as a batch or through sp_executesql: T-SQL's [name] and dbo. made MariaDB's.</summary>
    private void Batch(string text, List<Argument> args, Tokens reply, byte done = DONE)
    {
        try
        {
            using var command = new MySqlCommand(Translate(text), db);
            foreach (Argument a in args) command.Parameters.AddWithValue(a.Name, a.Value);
            Send(command, reply, done);
            if (done == DONE) reply.Done(DONE, 0, 0, 0);
        }
        catch (Exception e) when (done == DONE) { Fail(reply, e, DONE); }
    }

    public static string Translate(string sql) =>
        Regex.Replace(sql, @"('(?:[^']|'')*')|\[dbo\]\.|\bdbo\.|\[([^\]]*)\]", m =>
            m.Groups[1].Success ? m.Value : m.Groups[2].Success ? "`" + m.Groups[2].Value + "`" : "",
            RegexOptions.IgnoreCase);

    /// <summary>
    /// A stored procedure by name: the call's parameters bound by name to the procedure's own, an IN or INOUT one it
    /// lacks or sends as default refused before anything runs; OUT and INOUT parameters through user variables, sent
    /// back as RETURNVALUE.
    /// </summary>
    private void Call(string name, List<Argument> args, Tokens reply)
    {
        List<Parameter> parameters = Parameters(name);
        var missing = parameters.Where(p => p.Mode != "OUT" && !args.Any(a => !a.Default &&
            a.Name.TrimStart('@').Equals(p.Name, StringComparison.OrdinalIgnoreCase))).ToList();
        if (missing.Count > 0) throw new NotSupplied(name, missing.Select(p => p.Name));
        using var call = new MySqlCommand { Connection = db };
        var placeholders = new List<string>();
        var outputs = new List<(Parameter Parameter, int Index)>();
        for (int i = 0; i < parameters.Count; i++)
        {
            Parameter p = parameters[i];
            int index = args.FindIndex(a => a.Name.TrimStart('@').Equals(p.Name, StringComparison.OrdinalIgnoreCase));
            object value = index >= 0 ? args[index].Value : DBNull.Value;
            if (p.Mode == "IN")
            {
                placeholders.Add("@p" + i);
                call.Parameters.AddWithValue("@p" + i, value);
                continue;
            }
            placeholders.Add("@_o" + i);
            using (var set = new MySqlCommand($"SET @_o{i} = @v", db))
            {
                set.Parameters.AddWithValue("@v", p.Mode == "INOUT" ? value : DBNull.Value);
                set.ExecuteNonQuery();
            }
            if (index >= 0 && args[index].Output) outputs.Add((p, index));
        }
        call.CommandText = $"CALL `{name}`({string.Join(", ", placeholders)})";
        Send(call, reply, DONEINPROC);
        if (outputs.Count == 0) return;
        using var read = new MySqlCommand("SELECT " + string.Join(", ", outputs.Select(o => "@_o" + parameters.IndexOf(o.Parameter))), db);
        using var values = read.ExecuteReader();
        values.Read();
        for (int i = 0; i < outputs.Count; i++)
        {
            Column column = new(outputs[i].Parameter.Name, KindOf(outputs[i].Parameter.Type), outputs[i].Parameter.Scale ?? 0);
            reply.U8(0xAC); reply.U16(outputs[i].Index);       // RETURNVALUE
            reply.BVarchar(args[outputs[i].Index].Name); reply.U8(0x01); reply.I32(0); reply.U16(0x0001);
            reply.TypeInfo(column);
            reply.Value(column, values.GetValue(i));
        }
    }

    /// <summary>Every result set with its columns' types, then the count of the rows that the call changed.</summary>
    private static void Send(MySqlCommand command, Tokens reply, byte done)
    {
        using MySqlDataReader reader = command.ExecuteReader();
        do
        {
            if (reader.FieldCount == 0) continue;
            var schema = reader.GetColumnSchema();
            var columns = Enumerable.Range(0, reader.FieldCount).Select(i =>
                new Column(reader.GetName(i), schema[i].DataTypeName == "BIT" ? Kind.Bit : Column.KindOf(reader.GetFieldType(i)),
                    schema[i].NumericScale ?? 0)).ToList();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            reply.Result(columns, rows, done);
        } while (reader.NextResult());
        if (reader.RecordsAffected >= 0) reply.Done(done, 0x11, 0xC5, reader.RecordsAffected);
    }

    /// <summary>DeriveParameters' sp_procedure_params_100_managed: a procedure's parameters, none if it does not exist.</summary>
    private void Describe(string procedure, Tokens reply)
    {
        procedure = procedure.Length > 64 ? procedure[..64] : procedure;
        var rows = new List<object[]>();
        if (Exists(procedure))
        {
            rows.Add(["@RETURN_VALUE", (short)0, (short)4, (short)8, DBNull.Value, (short)10, (short)0, "int"]);
            foreach (Parameter p in Parameters(procedure))
            {
                Kind kind = KindOf(p.Type);
                short managed = kind switch
                {
                    Kind.Int or Kind.SmallInt => 8, Kind.BigInt => 0, Kind.DateTime => 4, Kind.Bit => 2,
                    Kind.Decimal => 5, Kind.Float => 6, Kind.Binary => 21,
                    _ => (short)(p.Type.EndsWith("text") ? 18 : 22),
                };
                object length = kind is Kind.Text or Kind.Binary ? (object)(int)(p.Length > 8000 ? -1 : p.Length ?? -1) : DBNull.Value;
                short direction = p.Mode switch { "OUT" => 3, "INOUT" => 2, _ => 1 };
                rows.Add(["@" + p.Name, (short)(rows.Count), direction, managed, length,
                    (object)(short?)p.Precision ?? DBNull.Value, (object)(short?)p.Scale ?? DBNull.Value, p.Type]);
            }
        }
        Column[] columns =
        [
            new("PARAMETER_NAME", Kind.Text), new("ORDINAL_POSITION", Kind.SmallInt), new("PARAMETER_TYPE", Kind.SmallInt),
            new("MANAGED_DATA_TYPE", Kind.SmallInt), new("CHARACTER_MAXIMUM_LENGTH", Kind.Int),
            new("NUMERIC_PRECISION", Kind.SmallInt), new("NUMERIC_SCALE", Kind.SmallInt), new("TYPE_NAME", Kind.Text),
        ];
        reply.Result(columns, rows, DONEINPROC);
    }

    private static Kind KindOf(string type) => type switch
    {
        "int" or "smallint" or "tinyint" or "mediumint" => Kind.Int,
        "bigint" => Kind.BigInt,
        "datetime" or "date" or "timestamp" => Kind.DateTime,
        "bit" => Kind.Bit,
        "decimal" => Kind.Decimal,
        "double" or "float" => Kind.Float,
        "binary" or "varbinary" or "blob" or "longblob" or "mediumblob" => Kind.Binary,
        _ => Kind.Text,
    };

    private bool Exists(string procedure)
    {
        using var command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() " +
            "AND ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_NAME = @name", db);
        command.Parameters.AddWithValue("@name", procedure);
        return Convert.ToInt64(command.ExecuteScalar()) > 0;
    }

    private List<Parameter> Parameters(string procedure)
    {
        using var command = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, " +
            "NUMERIC_PRECISION, NUMERIC_SCALE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
            "AND ROUTINE_TYPE = 'PROCEDURE' AND SPECIFIC_NAME = @name ORDER BY ORDINAL_POSITION", db);
        command.Parameters.AddWithValue("@name", procedure);
        using var reader = command.ExecuteReader();
        var list = new List<Parameter>();
        while (reader.Read())
            list.Add(new Parameter(reader.GetString(0), reader.GetString(1), reader.GetString(2).ToLowerInvariant(),
                reader.IsDBNull(3) ? null : Convert.ToInt64(reader.GetValue(3)),
                reader.IsDBNull(4) ? null : Convert.ToInt32(reader.GetValue(4)),
                reader.IsDBNull(5) ? null : Convert.ToInt32(reader.GetValue(5))));
        return list;
    }

    private void Execute(string sql)
    {
        using var command = new MySqlCommand(sql, db);
        command.ExecuteNonQuery();
    }

    /// <summary>MariaDB's error, or each error 201, as a SQL error (severity 16): SqlClient throws SqlException.</summary>
    private static void Fail(Tokens reply, Exception e, byte done)
    {
        if (e is NotSupplied n) foreach (string message in n.Messages) reply.Error(201, message);
        else reply.Error(e is MySqlException m ? m.Number : 50000, e.Message);
        reply.Done(done, 0x02, 0, 0);
    }
}
