/*
 * Serves files over HTTP on loopback from a temp folder. The constructor picks a free port with a
 * TCP probe, registers it as the listener prefix and starts. Each Start launches a background
 * thread that loops on GetContext, appends every decoded path to Requests under a lock (tests read
 * that list from another thread) and answers 404 or the file's bytes. Stop makes requests fail;
 * Start listens again on the same port, and Dispose stops, closes and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;

/// <summary>
/// The update server's stand-in for tests: a plain HTTP server on 127.0.0.1 (a free port) that serves
/// the files of a folder and logs the paths asked for. Stop() makes it a server that is down.
/// </summary>
public sealed class UpdateServer : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "update-server-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;
    public readonly List<string> Requests = new List<string>();
    private readonly HttpListener m_listener = new HttpListener();

    public UpdateServer()
    {
        // Binding to port 0 makes the OS choose a free port, which is read and then released so
        // the HttpListener can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Directory.CreateDirectory(Folder);
        m_listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        Start();
    }

    /// <summary>Serves again (same port) after Stop().</summary>
    public void Start()
    {
        // Already listening means a serve thread already runs, so a second one is not started.
        if (m_listener.IsListening)
            return;
        m_listener.Start();
        // A background thread does not keep the test process alive while it is blocked in
        // GetContext.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + Port; } }

    /// <summary>Writes a served file (path relative to the server's root).</summary>
    public void Put(string path, string text)
    {
        string full = Path.Combine(Folder, path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
    }

    public static string Md5(string file)
    {
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", string.Empty).ToLower();
    }

    public void Stop()
    {
        if (m_listener.IsListening)
            m_listener.Stop();
    }

    private void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // Stopping or closing the listener makes GetContext throw, which ends this thread;
                // a later Start runs a new one.
                context = m_listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            // The decoded path, without its leading slash, both combines under Folder and is the
            // form tests compare, such as "res/version.txt".
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            lock (Requests)
                Requests.Add(path);
            string file = Path.Combine(Folder, path);
            using (HttpListenerResponse response = context.Response)
            {
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    // The continue still leaves the using block, so the response is disposed and
                    // sent with status 404 and an empty body.
                    continue;
                }
                byte[] bytes = File.ReadAllBytes(file);
                // Content length is set before writing so the whole body goes out with a known
                // length.
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
        }
    }

    public void Dispose()
    {
        Stop();
        m_listener.Close();
        Directory.Delete(Folder, true);
    }

    /// <summary>The shipped Assets folder (config, res_base, Resources).</summary>
    public static string ShippedAssets([CallerFilePath] string file = "")
    {
        // Two levels up from the directory of this test source file.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../../Assets"));
    }
}
