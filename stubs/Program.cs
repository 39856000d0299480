// Stand-in for SQL Server: it listens for the TDS protocol that the service's SqlClient speaks
// and hands each SQL batch and stored-procedure call to MariaDB through MySqlConnector, then
// sends MariaDB's result sets (int and string columns) or its error back as TDS tokens.
// Usage: dotnet SqlServerStandIn.dll <MySqlConnector connection string> [port, 1433 by default]
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

// Accepts each loopback connection on its own task and relays its TDS requests to MariaDB. Unlike
// SQL Server, it answers only prelogin, login, SQL batch and RPC messages.
string mariaDb = args[0];
int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => new TdsSession(client.GetStream(), mariaDb).Run(client));
}

class TdsSession
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly NetworkStream stream;
    readonly string mariaDb;
    MySqlConnection db;

    public TdsSession(NetworkStream stream, string mariaDb)
    {
        this.stream = stream;
        this.mariaDb = mariaDb;
    }

    public void Run(TcpClient client)
    {
        using (client)
        {
            try
            {
                byte type;
                byte[] request;
                while ((request = ReadMessage(out type)) != null)
                    Send(Answer(type, request));
            }
            catch (IOException) { }
            finally { db?.Dispose(); }
        }
    }

    byte[] ReadMessage(out byte type)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            var payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload)) return null;
            message.Write(payload);
        } while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0, n;
        while (read < buffer.Length)
        {
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
            read += n;
        }
        return true;
    }

    void Send(byte[] payload)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + length == payload.Length;
            var packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = packetId++;
            Array.Copy(payload, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < payload.Length);
    }

    byte[] Answer(byte type, byte[] request)
    {
        var output = new MemoryStream();
        var w = new BinaryWriter(output);
        switch (type)
        {
            case 0x12: // PRELOGIN: VERSION, then ENCRYPTION not supported
                w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02 });
                break;
            case 0x10: // LOGIN7
                // Any login succeeds: the user name and password sent in LOGIN7 are never read,
                // and every session opens MariaDB with the one command-line connection string,
                // whereas SQL Server checks the credentials.
                db = new MySqlConnection(mariaDb);
                db.Open();
                w.Write((byte)0xE3);
                w.Write((short)8);
                w.Write((byte)7);
                w.Write((byte)5);
                w.Write(Collation);
                w.Write((byte)0);
                const string program = "SqlServerStandIn";
                w.Write((byte)0xAD);
                w.Write((short)(1 + 4 + 1 + program.Length * 2 + 4));
                w.Write((byte)1);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                WriteBVarChar(w, program);
                w.Write(new byte[] { 16, 0, 0, 0 });
                WriteDone(w, 0xFD, 0, 0);
                break;
            case 0x01: // SQL batch
                int start = AllHeadersLength(request);
                Execute(output, new MySqlCommand(Encoding.Unicode.GetString(request, start, request.Length - start), db), false);
                break;
            case 0x03: // RPC
                Execute(output, ReadRpc(request), true);
                break;
            // Other message types that SQL Server handles, such as an attention (cancel) or a
            // transaction-manager request, end the session here.
            default:
                throw new IOException($"unsupported TDS message type 0x{type:X2}");
        }
        return output.ToArray();
    }

    static int AllHeadersLength(byte[] request) => BitConverter.ToInt32(request, 0);

    MySqlCommand ReadRpc(byte[] request)
    {
        int p = AllHeadersLength(request);
        int nameLength = BitConverter.ToUInt16(request, p);
        var command = new MySqlCommand(Encoding.Unicode.GetString(request, p + 2, nameLength * 2), db);
        command.CommandType = System.Data.CommandType.StoredProcedure;
        p += 2 + nameLength * 2 + 2;
        while (p < request.Length)
        {
            int length = request[p];
            string name = Encoding.Unicode.GetString(request, p + 1, length * 2);
            p += 1 + length * 2 + 1;
            // Only nullable int (INTN) parameters are read, whereas SQL Server accepts every
            // parameter type.
            if (request[p] != 0x26)
                throw new NotSupportedException($"parameter {name}: only int parameters are supported");
            p += 2;
            int valueLength = request[p++];
            command.Parameters.AddWithValue(name, valueLength == 0 ? DBNull.Value : BitConverter.ToInt32(request, p));
            p += valueLength;
        }
        return command;
    }

    static void Execute(MemoryStream output, MySqlCommand command, bool procedure)
    {
        var w = new BinaryWriter(output);
        try
        {
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0) continue;
                var isInt = new bool[reader.FieldCount];
                w.Write((byte)0x81);
                w.Write((short)reader.FieldCount);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Every column that is not int goes out as a Unicode string, so dates or
                    // decimals arrive as text rather than in SQL Server's native types.
                    isInt[i] = reader.GetFieldType(i) == typeof(int);
                    w.Write(0);
                    w.Write((short)0x0001);
                    if (isInt[i])
                        w.Write(new byte[] { 0x26, 4 });
                    else
                    {
                        w.Write((byte)0xE7);
                        w.Write((short)8000);
                        w.Write(Collation);
                    }
                    WriteBVarChar(w, reader.GetName(i));
                }
                long rows = 0;
                while (reader.Read())
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (isInt[i] && reader.IsDBNull(i))
                            w.Write((byte)0);
                        else if (isInt[i])
                        {
                            w.Write((byte)4);
                            w.Write(reader.GetInt32(i));
                        }
                        else if (reader.IsDBNull(i))
                            w.Write((ushort)0xFFFF);
                        else
                        {
                            var value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                            w.Write((ushort)value.Length);
                            w.Write(value);
                        }
                    }
                    rows++;
                }
                WriteDone(w, procedure ? 0xFF : 0xFD, 0x11, rows);
            } while (reader.NextResult());
            if (!procedure)
                WriteDone(w, 0xFD, 0x10, reader.RecordsAffected < 0 ? 0 : reader.RecordsAffected);
        }
        catch (Exception e) when (e is MySqlException || e is NotSupportedException)
        {
            output.SetLength(0);
            var message = Encoding.Unicode.GetBytes(e.Message);
            w.Write((byte)0xAA);
            w.Write((short)(4 + 1 + 1 + 2 + message.Length + 1 + 1 + 4));
            w.Write(e is MySqlException m ? m.Number : 50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((short)(message.Length / 2));
            w.Write(message);
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(0);
            WriteDone(w, procedure ? 0xFE : 0xFD, 0x02, 0);
            return;
        }
        if (procedure)
        {
            // The return status is always sent as 0, not the value the procedure returned as SQL
            // Server would send.
            w.Write((byte)0x79);
            w.Write(0);
            WriteDone(w, 0xFE, 0, 0);
        }
    }

    static void WriteDone(BinaryWriter w, int token, int status, long rows)
    {
        w.Write((byte)token);
        w.Write((short)status);
        w.Write((short)0);
        w.Write(rows);
    }

    static void WriteBVarChar(BinaryWriter w, string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }
}
