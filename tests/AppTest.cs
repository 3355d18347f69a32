using Android;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SkiaSharp;
using Valrovel.Api;

using WELTADOR.Valrovel.Apps.Droid.Constants;
using WELTADOR.Valrovel.Apps.Droid.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valrovel.Tests
{
    /// <summary>
    /// Starts the back-end stand-in in-process on a free port of 127.0.0.1 and points the app at it
    /// before any app code runs.
    /// </summary>
    public sealed class BackEndFixture : IDisposable
    {
        public BackEndFixture()
        {
            Api = Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Api.Start();
            Url = Api.Urls.First() + "/";
            Environment.SetEnvironmentVariable("VALROVEL_API_URL", Url);
            BackEnd = Api.Services.GetRequiredService<BackEnd>();
        }

        public WebApplication Api { get; }
        public string Url { get; }
        public BackEnd BackEnd { get; }

        public void Dispose()
        {
            Api.StopAsync().Wait();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<BackEndFixture>
    {
    }

    /// <summary>
    /// A test drives the app on its own Device, with its own data folder, as a user would.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        protected const string Jan = "jan@example.nl";
        private readonly string _folder = Directory.CreateTempSubdirectory("valrovel-test").FullName;

        protected AppTest(BackEndFixture server)
        {
            Server = server;
            UploadConstant.Company = null;
            UploadConstant.Label = null;
            UploadConstant.TaxRate = null;
            CurrentUser.IdToken = null;
            CurrentUser.Subscription = null;
        }

        protected BackEndFixture Server { get; }
        protected Device Phone { get; private set; }

        /// <summary>
        /// Starts the app on a new device with this test's data folder; again, it is a restart.
        /// </summary>
        protected void Launch()
        {
            Phone = new Device(_folder);
            Phone.Start(typeof(WELTADOR.Valrovel.Apps.Droid.Resource).Assembly);
        }

        protected void Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Phone.Run(command);
            }
        }

        protected void SignIn(string email, bool remember = false)
        {
            Launch();
            Do("type txtEmail " + email, "type txtPassword geheim");
            if (remember)
            {
                Do("check chkOnthoud");
            }
            Do("tap btnLogin");
        }

        /// <summary>
        /// Signs in as Jan and picks the administration "Administratie Kok".
        /// </summary>
        protected void OpenPurchase(bool remember = false)
        {
            SignIn(Jan, remember);
            Do("wait Van Dijk Advies", "row 0", "wait subscriptionLabel: Administratie Kok");
        }

        /// <summary>
        /// From now on the back end refuses the session: the app holds a token it does not accept.
        /// </summary>
        protected static void ExpireSession()
        {
            CurrentUser.IdToken = "verlopen";
        }

        protected static void WaitUntil(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "waited 30 s in vain");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for the text, then taps the list row that shows it.
        /// </summary>
        protected void TapRow(string text)
        {
            Do("wait " + text);
            Do("row " + Array.IndexOf(Rows(), text));
        }

        protected string[] Rows()
        {
            return Phone.Screen().Split('\n').Where(l => l.StartsWith("  ")).Select(l => l.Substring(l.IndexOf(": ") + 2).Trim()).ToArray();
        }

        protected string Preference(string key)
        {
            return Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Phone.Top).GetString(key, null);
        }

        protected string Picture(int width, int height)
        {
            var file = Path.Combine(_folder, "bon-" + width + "x" + height + ".jpg");
            using (var bitmap = new SKBitmap(width, height))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Orange);
                using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90))
                {
                    File.WriteAllBytes(file, data.ToArray());
                }
            }
            return file;
        }

        /// <summary>
        /// A loopback address where nothing listens.
        /// </summary>
        protected static string ClosedUrl()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("VALROVEL_API_URL", Server.Url);
            Directory.Delete(_folder, true);
        }
    }
}
