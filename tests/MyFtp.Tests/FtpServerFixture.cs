/*
 * Starts pyftpdlib as a child process on a free loopback port, with one user and a temp root
 * folder, and blocks until the port accepts connections. Tests use Root to lay out or check files
 * directly and Url to reach them over FTP.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A local FTP server (Debian's python3-pyftpdlib) on 127.0.0.1 serving a fresh temp folder,
/// shared by the tests of one class and killed at the end.
/// </summary>
public class FtpServerFixture : IDisposable
{
    public const string User = "tester";
    public const string Password = "secret";
    public readonly string Root;
    public readonly string Url;
    readonly Process server;

    public FtpServerFixture()
    {
        Root = Path.Combine(Path.GetTempPath(), "ftproot_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Root);
        // Binding port 0 lets the system pick a free port, which is read and then released for the
        // server to take.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Url = "ftp://127.0.0.1:" + port;

        // -w gives the user write permission, which uploads, folder creation and deletes need.
        ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3",
            "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u " + User + " -P " + Password + " -d " + Root + " -w");
        psi.UseShellExecute = false;
        psi.RedirectStandardError = true;
        psi.RedirectStandardOutput = true;
        server = Process.Start(psi);
        // Both output streams are read and discarded, so the server never stalls on a full pipe.
        server.ErrorDataReceived += delegate { };
        server.OutputDataReceived += delegate { };
        server.BeginErrorReadLine();
        server.BeginOutputReadLine();

        // Polls every 100 ms, giving up after 101 failed connects (about 10 s) or as soon as the
        // server process has exited.
        for (int i = 0; ; i++)
        {
            try
            {
                using (TcpClient c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, port);
                    return;
                }
            }
            catch (SocketException)
            {
                if (i == 100 || server.HasExited)
                {
                    // A throwing constructor leaves no fixture to dispose, so the server is killed
                    // and Root removed here before rethrowing.
                    Dispose();
                    throw;
                }
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        if (!server.HasExited)
        {
            server.Kill();
            server.WaitForExit();
        }
        Directory.Delete(Root, true);
    }
}
