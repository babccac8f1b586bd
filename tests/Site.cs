/*
 * Starts one copy of the site for every test class in the "site" collection and gives those
 * classes a signed-in admin client and direct access to its SQLite database. The constructor
 * copies src/ into a new temp folder, rebuilds shop.db from shop.sql, picks a port, launches
 * site.sh and polls login.aspx before signing in. Dispose kills the server and deletes the folder.
 * Client keeps cookies, so the session from SignIn carries across requests, and Post replays a
 * page's hidden fields, so ASP.NET postbacks get their view state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// 把 src/ 复制到临时目录，换上新的 shop.db，用 site.sh 在空闲的本机端口上运行；各测试共用它，依次执行。
public sealed class Site : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "shop-test-" + Guid.NewGuid().ToString("N"));
    private readonly Process server;
    public readonly string Url;
    public readonly Client Admin;

    public Site()
    {
        // The folder four levels above the test assembly's directory is taken as the project root,
        // the one holding src/ and site.sh.
        string project = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        Run("cp", "-r", Path.Combine(project, "src"), root);
        string db = Path.Combine(root, "App_Data", "shop.db");
        // The copied database is removed first, so .read builds it from shop.sql alone;
        // File.Delete does nothing if the file is absent.
        File.Delete(db);
        Sql(".read " + Path.Combine(root, "App_Data", "shop.sql"));
        // Port 0 lets the OS choose a free port; the listener is stopped at once so that site.sh
        // can bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port + "/priretra/";
        server = Process.Start("bash", new[] { Path.Combine(project, "site.sh"), root, port.ToString() });
        for (int i = 0; i < 120; i++)
        {
            try
            {
                new Client(Url).Get("login.aspx");
                // The first request that returns normally ends the wait.
                break;
            }
            catch (HttpRequestException)
            {
                Thread.Sleep(1000);
            }
        }
        // Admin signs in once here and every test reuses it, so its session cookie has to stay
        // valid for the whole run.
        Admin = new Client(Url);
        // The title is matched with its leading line break and tab, exactly as the server sends
        // it.
        Assert.Contains("<title>\r\n\t专题管理", Admin.SignIn("admin888"));
    }

    // 在测试库上执行 SQL，返回 sqlite3 的输出
    public string Sql(string sql)
    {
        // Each call starts the sqlite3 shell, whose default list mode joins columns with | and
        // rows with newlines; the tests' expected strings depend on that layout.
        return Run("sqlite3", Path.Combine(root, "App_Data", "shop.db"), sql);
    }

    public bool Exists(string path)
    {
        return File.Exists(Path.Combine(root, path.TrimStart('/')));
    }

    private static string Run(string file, params string[] args)
    {
        using Process p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        return output.Trim();
    }

    public void Dispose()
    {
        // kill signals the bash process started for site.sh by its pid; once it exits, the copied
        // site is deleted.
        Run("kill", server.Id.ToString());
        server.WaitForExit();
        Directory.Delete(root, true);
    }
}

// 保留 Cookie 的客户端，回发表单时带上页面的隐藏字段
public sealed class Client
{
    private readonly HttpClient http;

    public Client(string url)
    {
        // Each Client has its own cookie container: the session cookie set at sign-in is sent
        // again on later requests, and a new Client starts signed out.
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(url) };
    }

    public string Get(string path)
    {
        // .Result blocks; GetStringAsync throws on a non-success status, and .Result wraps that
        // exception in an AggregateException.
        return http.GetStringAsync(path).Result;
    }

    public string Post(string path, string page, Dictionary<string, string> fields, string file = null)
    {
        var form = new MultipartFormDataContent();
        // The pattern expects ASP.NET's attribute order type, name, id, value. A field the test
        // supplies, such as __EVENTTARGET, replaces the hidden field of the same name.
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
        {
            if (!fields.ContainsKey(m.Groups[1].Value))
            {
                // Hidden values arrive HTML-encoded, so they are decoded before posting, and the
                // server gets its view state back as issued.
                form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            }
        }
        foreach (var field in fields)
        {
            form.Add(new StringContent(field.Value), field.Key);
        }
        if (file != null)
        {
            // The upload is always the same three bytes, in form field file1, with the given name
            // as the client file name.
            form.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file1", file);
        }
        // The body is returned whatever the status code, so error pages reach the test's
        // assertions instead of throwing.
        return http.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
    }

    public string SignIn(string password)
    {
        // Posting back the login page's own HTML carries its hidden fields; Button1 names the
        // button that was clicked.
        return Post("login.aspx", Get("login.aspx"), new() { ["adminname"] = "admin", ["adminpwd"] = password, ["Button1"] = "登录" });
    }
}

/// <summary>
/// xUnit creates one Site for all classes marked [Collection("site")] and shares it among them.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}
