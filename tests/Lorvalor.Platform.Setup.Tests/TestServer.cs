/*
 * Fixtures shared by the setup tests. SettingsGuard snapshots the platform settings file when it
 * is created. On dispose it clears the custom server address, restores or deletes the file, and
 * reloads settings. Both server classes derive from it, so disposing a server also undoes a test's
 * settings changes. TestServer runs StubServer on a free loopback port, EmptyBodyServer answers
 * requests with an empty HttpListener response, and TestWindow only holds the title and current
 * page for a NavigationService.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lorvalor.Platform.Setup.Model.Api;
using Lorvalor.Platform.Configuration.Settings;
using Lorvalor.Platform.Setup.ViewModel;
using Lorvalor.Platform.Setup.ViewModel.Interfaces;
using LorvalorServer;

namespace Lorvalor.Platform.Setup.Tests
{
    /// <summary>
    /// Puts back the platform settings file and the custom server address that a test changes.
    /// </summary>
    internal class SettingsGuard : IDisposable
    {
        private static readonly string SettingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvalor", "Platform", "settings.json");

        /// <summary>
        /// A field initializer takes the snapshot when the guard is constructed, before the test
        /// touches the file. Null means there was no file.
        /// </summary>
        private readonly byte[] _savedSettings = File.Exists(SettingsFile) ? File.ReadAllBytes(SettingsFile) : null;

        public virtual void Dispose()
        {
            DeviceApiHelper.CustomServerAddress = null;
            // With no earlier file, the one the test created is deleted, and the reload that
            // follows picks up the restored state.
            if (_savedSettings != null)
                File.WriteAllBytes(SettingsFile, _savedSettings);
            else
                File.Delete(SettingsFile);
            SettingsManager.Instance.LoadPlatformSettings(null, null);
        }
    }

    /// <summary>
    /// Starts the stand-in server on a free loopback port.
    /// </summary>
    internal sealed class TestServer : SettingsGuard
    {
        private readonly StubServer _server;

        public TestServer()
        {
            Url = new Uri($"http://127.0.0.1:{FreePort()}/lorvalor-server/");
            _server = new StubServer(Url.ToString());
        }

        public Uri Url { get; }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS choose an unused port, and the listener is stopped
            // again so the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public override void Dispose()
        {
            // Stops the server first, then runs the guard's restore.
            _server.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// Answers every request with HTTP 200 and an empty body.
    /// </summary>
    internal sealed class EmptyBodyServer : SettingsGuard
    {
        private readonly HttpListener _listener = new HttpListener();

        public EmptyBodyServer()
        {
            Url = new Uri($"http://127.0.0.1:{TestServer.FreePort()}/lorvalor-server/");
            _listener.Prefixes.Add(Url.ToString());
            _listener.Start();
            // Only one request is awaited at a time, and Answer starts the next wait after each
            // response.
            _listener.BeginGetContext(Answer, null);
        }

        public Uri Url { get; }

        private void Answer(IAsyncResult result)
        {
            try
            {
                // Closing the untouched response sends the default 200 status with no body.
                _listener.EndGetContext(result).Response.Close();
                _listener.BeginGetContext(Answer, null);
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        public override void Dispose()
        {
            // Closing the listener ends the accept loop in Answer.
            _listener.Close();
            base.Dispose();
        }
    }

    /// <summary>
    /// Stands in for the main window under a NavigationService.
    /// </summary>
    internal sealed class TestWindow : INavigableViewModel
    {
        public string Title { get; set; }
        public BaseViewModel ActualViewModel { get; set; }
    }
}
