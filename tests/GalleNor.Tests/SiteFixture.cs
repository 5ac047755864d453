using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GalleNor.Tests;

/// <summary>
/// Starts the site with the README's start command on a fresh copy of the built web root (and its
/// template database), and writes fixture rows straight into that copy's SQLite file.
/// </summary>
public sealed class SiteFixture : IDisposable
{
    public readonly string Root;
    public readonly string WebRoot;
    public readonly Uri BaseUri;
    private readonly Process process;

    public SiteFixture()
    {
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "start.sh"))) Root = Path.GetDirectoryName(Root);
        // A fresh copy per fixture keeps the built web root unchanged and keeps the two
        // collections from sharing files.
        WebRoot = Path.Combine(Path.GetTempPath(), "gallenor-test-" + Guid.NewGuid().ToString("N"));
        CopyDirectory(Path.Combine(Root, "GalleNor", "src"), WebRoot);
        int port = FreePort();
        BaseUri = new Uri($"http://127.0.0.1:{port}/");
        var start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = port.ToString();
        start.Environment["WEBROOT"] = WebRoot;
        process = Process.Start(start);
        // Output is read and dropped so the server never blocks on a full pipe.
        process.OutputDataReceived += (_, _) => { };
        process.ErrorDataReceived += (_, _) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        // Connection errors are swallowed for the first 120 tries, 500 ms apart. After that they
        // escape and the fixture fails.
        for (int i = 0; ; i++)
        {
            try
            {
                if (client.GetAsync(new Uri(BaseUri, "validateimage.aspx")).Result.StatusCode == HttpStatusCode.OK) break;
            }
            catch (AggregateException) when (i < 120) { }
            Thread.Sleep(500);
        }
    }

    public string DatabasePath => Path.Combine(WebRoot, "App_Data", "gallenor.mdb");

    /// <summary>Runs one statement on the copy's database; values are bound as @p0, @p1, ...</summary>
    public long Sql(string sql, params object[] values)
    {
        // Pooling is off so the file is not held open between statements.
        using var conn = new SqliteConnection("Data Source=" + DatabasePath + ";Pooling=False");
        conn.Open();
        using var cmd = conn.CreateCommand();
        // Returns the new row's id after an insert. On this fresh connection a non-insert returns
        // 0.
        cmd.CommandText = sql + "; select last_insert_rowid();";
        // A null value is bound as DBNull.
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        return (long)cmd.ExecuteScalar();
    }

    public object Scalar(string sql, params object[] values)
    {
        using var conn = new SqliteConnection("Data Source=" + DatabasePath + ";Pooling=False");
        conn.Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        return cmd.ExecuteScalar();
    }

    /// <summary>A browser of its own: cookies kept, redirects not followed.</summary>
    public HttpClient Browser(CookieContainer cookies = null)
    {
        // Redirects are not followed so tests can assert the 302 and its Location.
        var handler = new HttpClientHandler { CookieContainer = cookies ?? new CookieContainer(), AllowAutoRedirect = false };
        return new HttpClient(handler) { BaseAddress = BaseUri, Timeout = TimeSpan.FromSeconds(60) };
    }

    /// <summary>
    /// GetStringAsync throws on a status other than success.
    /// </summary>
    public string Get(string path) => Browser().GetStringAsync(path).Result;

    private static int FreePort()
    {
        var random = new Random();
        while (true)
        {
            // The upper bound is exclusive, so ports run from 20000 to 39999.
            int port = random.Next(20000, 40000);
            // Three consecutive ports must be free, starting at the chosen one.
            if (Enumerable.Range(port, 3).All(Free)) return port;
        }
    }

    private static bool Free(int port)
    {
        try
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listener.Stop();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    private static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from)) CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    public void Dispose()
    {
        // The whole tree is killed because start.sh runs the server under bash.
        process.Kill(entireProcessTree: true);
        process.WaitForExit();
        // The web root is deleted only after the process has exited and released its files.
        Directory.Delete(WebRoot, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>
{
}
