// SQL Server's stand-in for this project (not SQL Server): a small TDS 7.4 server that the project's
// System.Data.SqlClient connects to on loopback, and that hands every call on to MariaDB, where
// DAL/sql/ holds the project's tables, procedures and functions. It does what the DAL and BLL use:
// login without TLS, stored procedures by name (RPC) with output parameters, DeriveParameters
// (sp_procedure_params_100_managed), command text as batches and sp_executesql, transactions, and
// MariaDB's errors as SQL errors. Written from the public MS-TDS protocol documents.
//
// Settings, from the command line (--port N, --mariadb "connection string") or the environment
// (TDS_PORT, MARIADB): both default to loopback.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // The port defaults to 14330, not SQL Server's usual 1433, so the connection string must
        // name it.
        int port = int.Parse(Setting(args, "--port", "TDS_PORT", "14330"));
        string mariaDb = Setting(args, "--mariadb", "MARIADB",
            "Server=127.0.0.1;Port=3307;User ID=root;Database=plan");
        mariaDb += ";AllowUserVariables=true;ConvertZeroDateTime=true;GuidFormat=None;TreatTinyAsBoolean=false;Pooling=false";

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new Session(client, mariaDb).Run()) { IsBackground = true }.Start();
        }
    }

    private static string Setting(string[] args, string option, string variable, string fallback)
    {
        int i = Array.IndexOf(args, option);
        if (i >= 0 && i + 1 < args.Length) return args[i + 1];
        return Environment.GetEnvironmentVariable(variable) ?? fallback;
    }
}
