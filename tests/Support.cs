/*
 * Supplies the test harness: a site stub process that web requests go through, a wrapper that runs
 * a WinForms form on its own STA thread, and helpers for working folders, SQLite seeding,
 * Config.ini and processes. The wrapper reaches the form's private fields and methods by
 * reflection. The stub collects every line its process prints, and tests use Mark with Has to look
 * only at lines printed after an action. Ui's constructor returns only once the form has shown,
 * and control access goes through Invoke on the form's thread. Work.NewFolder must run before Db
 * and Setting, which both work in the current folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The site stub, started once for the run; every web request of the test process goes
    /// through it as the proxy.
    /// </summary>
    public sealed class Stub : IDisposable
    {
        /// <summary>
        /// Passed to the stub as its last start argument.
        /// </summary>
        public const string Token = "pdd-token-1";

        /// <summary>
        /// Four levels up from the build output folder, where both the stub project and the app's
        /// sql folder are looked up.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>
        /// Every printed line in order, guarded by a lock because output events arrive on another
        /// thread.
        /// </summary>
        private readonly List<string> lines = new List<string>();

        private readonly Process process;

        public Stub()
        {
            // Binding to port 0 lets the system pick a free port, which is read, released and then
            // handed to the stub.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string dir = Path.Combine(Root, "stubs", "SiteStub");
            // Arguments in order: port, site folder, certificate, key, token.
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dir}/bin/Debug/net10.0/SiteStub.dll\" {port} \"{dir}/site\" \"{dir}/cert/sitestub.crt\" \"{dir}/cert/sitestub.key\" {Token}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Null data marks the end of output and is skipped.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // Blocks until a line containing listening appears, up to 30 seconds, so no test
            // starts before the stub accepts connections.
            Assert.True(Ui.WaitFor(() => Has("listening"), 30));
            // WebRequest calls in this process that set no proxy of their own now go to the stub.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        /// <summary>
        /// How many lines the stub has printed so far; Since(mark) reads those printed after.
        /// </summary>
        public int Mark
        {
            get { lock (lines) return lines.Count; }
        }

        public string[] Since(int mark)
        {
            // Returns a copy, so callers can search it while new lines keep arriving.
            lock (lines) return lines.Skip(mark).ToArray();
        }

        public bool Has(string text, int mark = 0)
        {
            // Matches by substring, so a method and address, a body line or any fragment can be
            // sought; mark 0 searches the whole log.
            return Since(mark).Any(l => l.Contains(text));
        }

        public void Dispose()
        {
            // Runs when xUnit disposes the collection fixture after the tests.
            process.Kill();
        }
    }

    /// <summary>
    /// Ties the collection name used by test classes to the one shared Stub.
    /// </summary>
    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<Stub>
    {
    }

    /// <summary>
    /// A form run on its own UI thread, as Application.Run runs it.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        /// <summary>
        /// Assigned on the form's own thread inside the constructor, so it is safe to read only
        /// after the constructor returns.
        /// </summary>
        public Form Form;

        private readonly Thread thread;

        public Ui(Func<Form> create, Action<Form> beforeShow = null)
        {
            ManualResetEventSlim shown = new ManualResetEventSlim();
            Exception failure = null;
            // create, beforeShow and Application.Run all run on this thread, so the form and its
            // controls belong to it.
            thread = new Thread(() =>
            {
                try
                {
                    Form = create();
                    beforeShow?.Invoke(Form);
                    // Hooked before Run, which shows the form and raises Shown, releasing the wait
                    // below.
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e)
                {
                    // The exception is kept and the wait released, so the constructor fails at
                    // once with it instead of timing out.
                    failure = e;
                    shown.Set();
                }
            });
            // WinForms and the browser control need a single-threaded apartment, which must be set
            // before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "the form did not show");
            Assert.Null(failure);
        }

        public T Read<T>(Func<T> read)
        {
            // Runs read on the form's thread and blocks until it returns; the object it gives back
            // is cast to T.
            return (T)Form.Invoke(read);
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// A private field of the form, such as one of its controls.
        /// </summary>
        public T Get<T>(string name)
        {
            return Field<T>(Form, name);
        }

        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            // GetField does not return private fields declared on a base class, so the loop walks
            // up base types until one declares the name.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// An open window of the given type, such as a message box or a file dialog.
        /// </summary>
        public static Form Open(string typeName)
        {
            try
            {
                // Enumerating OpenForms while another thread opens or closes a window can throw;
                // that counts as not found, and the caller's polling tries again.
                return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public void Set(string name, object value)
        {
            // Unlike Get, this searches the form's own type and does not walk up to private fields
            // of its bases.
            Form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Form, value);
        }

        /// <summary>
        /// Calls a private method of the form on the calling thread, as the form's own worker
        /// threads do.
        /// </summary>
        public object Call(string name, params object[] args)
        {
            // Only non-public instance methods are found, and the call does not go through Invoke.
            return Form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        public void Click(string button)
        {
            // PerformClick runs on the form's thread, as a user's click would.
            Do(() => Get<Button>(button).PerformClick());
        }

        /// <summary>
        /// The purchase window's browser, its script results, and waiting for its address.
        /// </summary>
        public ChromiumWebBrowser Browser
        {
            get { return Get<ChromiumWebBrowser>("webBrowser1"); }
        }

        public string Eval(string script)
        {
            // Result blocks until the script finishes; a script that yields no value gives null.
            return Browser.EvaluateScriptAsync(script).Result.Result?.ToString();
        }

        public bool At(string url)
        {
            // Polls for up to 20 seconds; Contains lets a test pass a fragment such as a query or
            // page name.
            return WaitFor(() => Browser != null && Browser.Address.Contains(url), 20);
        }

        public string Text(string control)
        {
            return Read(() => Get<Control>(control).Text);
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is tested first, so one already true returns at once; otherwise it is
            // retried every 200 ms, and false comes once a failed test falls past the deadline.
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Thread.Sleep(200);
            }
            return true;
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                // Close is posted with BeginInvoke so disposing does not block on the form's
                // thread; the join then waits up to 20 seconds for Application.Run to return.
                Form.BeginInvoke(new Action(Form.Close));
            }
            thread.Join(TimeSpan.FromSeconds(20));
        }
    }

    public static class Work
    {
        /// <summary>
        /// A fresh working folder, made the current one, as the programs are started in it.
        /// </summary>
        public static string NewFolder()
        {
            // Eight hex characters of a new Guid give each test its own folder name.
            string dir = Path.Combine(Path.GetTempPath(), "work-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Makes the SQLite file from the shipped schema, with one row per set of columns.
        /// </summary>
        public static void Db(string file, string schema, params Dictionary<string, string>[] rows)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(Directory.GetCurrentDirectory(), file)))
            {
                conn.Open();
                SqliteCommand create = conn.CreateCommand();
                // The schema comes from the app's sql folder and runs once as a whole script.
                create.CommandText = File.ReadAllText(Path.Combine(Stub.Root, "TianMaoTaoBao_WholePage", "sql", schema));
                create.ExecuteNonQuery();
                foreach (Dictionary<string, string> row in rows)
                {
                    SqliteCommand insert = conn.CreateCommand();
                    // The table name is the first word after "EXISTS "; for a script starting
                    // "create table if not exists Order_Info (" this yields Order_Info.
                    string table = create.CommandText.Split(new[] { "EXISTS " }, StringSplitOptions.None)[1].Split(' ')[0];
                    // Column names come from the keys, and every value is bound as a parameter
                    // named after its key.
                    insert.CommandText = "insert into " + table + " (" + string.Join(",", row.Keys) + ") values (" + string.Join(",", row.Keys.Select(k => "@" + k)) + ")";
                    foreach (KeyValuePair<string, string> kv in row)
                    {
                        insert.Parameters.AddWithValue("@" + kv.Key, kv.Value);
                    }
                    insert.ExecuteNonQuery();
                }
            }
        }

        public static string Setting(string key)
        {
            string file = Path.Combine(Directory.GetCurrentDirectory(), "Config.ini");
            // Returns the text after key= on the first matching line, or null without the file or
            // line; the = keeps a longer key with the same prefix from matching.
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault() : null;
        }

        /// <summary>
        /// A process with the given name, standing for a program that Helper.KillProcess ends.
        /// </summary>
        public static Process Dummy(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "dummy-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            // Copying /bin/sleep under the wanted name gives a process carrying that name, which
            // sleeps 600 seconds unless ended sooner.
            Process.Start("cp", $"/bin/sleep {dir}/{name}").WaitForExit();
            return Process.Start(Path.Combine(dir, name), "600");
        }

        /// <summary>
        /// The processes running that .exe under Mono.
        /// </summary>
        public static Process[] Running(string exe)
        {
            // The cmdline file holds the full command line, so a .exe run under Mono shows there;
            // processes without the file are skipped.
            return Process.GetProcesses().Where(p => File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(exe)).ToArray();
        }

        public static string[] Arguments(Process p)
        {
            // Arguments in cmdline are NUL-separated with a trailing NUL, which is trimmed before
            // splitting.
            return File.ReadAllText("/proc/" + p.Id + "/cmdline").TrimEnd('\0').Split('\0');
        }

        public static void Copy(string builtFile)
        {
            // Copies a file from the test output folder into the current working folder; File.Copy
            // throws if it is already there.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, builtFile), Path.Combine(Directory.GetCurrentDirectory(), builtFile));
        }
    }
}
