// Stands in for the POS server the terminal talks to over HTTP: an ASP.NET Core app answering the
// /MobApi routes the app's OrderService, PosMachineService, CartService and config data store call
// (also served under /api/v1/mobile/{posId}, the web api path of the terminal's web api mode).
// JSON in and out through Newtonsoft.Json with its default settings, as the app's RequestProvider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimera.Dtos;
using Brimera.Objects;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace PosServer
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project stubs/PosServer [--urls http://127.0.0.1:3081] [--data path/to/config.json].
        /// POSSERVER_URLS and POSSERVER_DATA do the same through the environment.
        /// </summary>
        public static async Task Main(string[] args)
        {
            string url = Arg(args, "--urls") ?? Environment.GetEnvironmentVariable("POSSERVER_URLS") ?? PosServerApp.DefaultUrl;
            string data = Arg(args, "--data") ?? Environment.GetEnvironmentVariable("POSSERVER_DATA");
            using (var host = PosServerApp.Start(url, data))
            {
                Console.WriteLine($"[PosServer] {host.Store.ServerMachineName} listening on {host.MobApiAddress}");
                await host.WaitForShutdownAsync();
            }
        }

        static string Arg(string[] args, string name)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == name && i + 1 < args.Length) return args[i + 1];
                if (args[i].StartsWith(name + "=")) return args[i].Substring(name.Length + 1);
            }
            return null;
        }
    }

    /// <summary>
    /// A running server: its address and its store. Dispose stops it.
    /// </summary>
    public sealed class PosServerHost : IDisposable
    {
        readonly WebApplication _app;

        internal PosServerHost(WebApplication app, PosStore store, string baseAddress)
        {
            _app = app;
            Store = store;
            BaseAddress = baseAddress.TrimEnd('/');
        }

        public PosStore Store { get; }

        /// <summary>e.g. http://127.0.0.1:3081</summary>
        public string BaseAddress { get; }

        /// <summary>e.g. http://127.0.0.1:3081/MobApi</summary>
        public string MobApiAddress => BaseAddress + PosServerApp.BasePath;

        /// <summary>What is typed as server address in the terminal's init dialog ("127.0.0.1:PORT").</summary>
        public string ServerAddress => new Uri(BaseAddress).Authority;

        public Task WaitForShutdownAsync() => _app.WaitForShutdownAsync();

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_app).Dispose();
        }
    }

    public static class PosServerApp
    {
        public const string DefaultUrl = "http://127.0.0.1:3081";
        public const string BasePath = "/MobApi";
        /// <summary>The same routes as the terminal builds them in web api mode (UseWebApi): {WebApiBaseAddress1}/api/v1/mobile/{WebApiPosId}.</summary>
        public const string WebApiBasePath = "/api/v1/mobile/{posId}";

        /// <summary>
        /// Every print the server was asked to do (server prints, preparation tickets, notes, receipts,
        /// proofs, reports), in order, for every server started in this process.
        /// </summary>
        public static readonly List<PrintJob> Prints = new List<PrintJob>();

        public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "data", "config.json");

        /// <summary>
        /// Starts a server on url ("http://127.0.0.1:0" takes a free port) with the data file (default:
        /// data/config.json beside the assembly) and returns once it listens.
        /// </summary>
        public static PosServerHost Start(string url = null, string dataFile = null)
        {
            var store = new PosStore(PosData.Load(dataFile ?? DefaultDataFile));
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = new string[0] });
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url ?? DefaultUrl);
            var app = builder.Build();
            MapRoutes(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new PosServerHost(app, store, address.Replace("[::]", "127.0.0.1").Replace("localhost", "127.0.0.1"));
        }

        internal static void Log(string line)
        {
            Console.WriteLine("[PosServer] " + line);
        }

        static void MapRoutes(WebApplication app, PosStore s)
        {
            // Terminals and configuration
            Get(app, s, "ServerMachineName", ctx => s.ServerMachineName);
            Post<PosMachine>(app, s, "RegisterPosMachine", s.RegisterPosMachine);
            Get(app, s, "ConfigObject", ctx => s.GetConfigObject());

            // Orders
            Post<SalesOrder>(app, s, "NewSalesOrder", s.NewSalesOrder);
            Post<SalesOrder>(app, s, "BeginEditSalesOrder", s.BeginEditSalesOrder);
            Post<SalesOrder>(app, s, "EndEditSalesOrder", s.EndEditSalesOrder);
            Post<SalesOrderMobileObject>(app, s, "AbortEditSalesOrderMobileObject", s.AbortEdit);
            Post<SalesOrderMobileObject>(app, s, "SalesOrderMobileObject", s.SyncSalesOrder);
            Post<SalesOrderMobileSplitObject>(app, s, "SalesOrderMobileSplitObject", s.SplitSalesOrder);
            Get(app, s, "ActiveSalesOrders", ctx => s.GetActiveSalesOrders());
            Get(app, s, "ActiveSalesOrdersForMobile", ctx => s.GetActiveSalesOrders());
            Get(app, s, "SalesOrder/{id:guid}", ctx => s.GetSalesOrder(Id(ctx)));
            Get(app, s, "SalesOrderObject/{id:guid}", ctx => s.GetSalesOrderObject(Id(ctx)));
            Get(app, s, "SalesOrderPayments/{id:guid}", ctx => s.GetSalesOrderPayments(Id(ctx)));
            Post<SalesOrderPaymentTransaction>(app, s, "SalesOrderPayment", s.AddPayment);
            Post<ClosedSalesOrderFilter>(app, s, "ClosedSalesOrders", s.GetClosedSalesOrders);
            Post<ClosedSalesOrderFilter>(app, s, "ClosedSalesOrderPayments", s.GetClosedSalesOrderPayments);
            Get(app, s, "ProductLines", ctx => s.GetProductLines(QueryId(ctx, "productId")));
            Get(app, s, "ProductConfigurationLines", ctx => s.GetProductConfigurationLines(QueryId(ctx, "productId")));

            // Prints and messages
            Post<PrintRequest>(app, s, "ServerPrint", s.ServerPrint);
            Post<SalesOrderMobileActionObject>(app, s, "SalesOrderMobileActionObject", s.SalesOrderAction);
            Post<ClosedReportMobileActionObject>(app, s, "ClosedReportMobileActionObject", s.ClosedReportAction);
            Post<Message>(app, s, "Message", s.PostMessage);
            Get(app, s, "NewMessages/{machine}", ctx => s.GetNewMessages((string)ctx.Request.RouteValues["machine"]));

            // Carts
            Post<CartFilter>(app, s, "PendingCartSalesOrders", s.GetPendingCarts);
            Post<CartInfoTransaction>(app, s, "CancelCart", s.CancelCart);
            Post<CartInfoTransaction>(app, s, "RestoreCart", s.RestoreCart);
            Post<CartInfoTransaction>(app, s, "TransformCartToSalesOrder", s.TransformCart);
        }

        static Guid Id(HttpContext ctx) => Guid.Parse((string)ctx.Request.RouteValues["id"]);

        static Guid? QueryId(HttpContext ctx, string name)
        {
            string v = ctx.Request.Query[name];
            return Guid.TryParse(v, out var g) ? g : (Guid?)null;
        }

        static void Get(WebApplication app, PosStore s, string route, Func<HttpContext, object> handler)
        {
            foreach (var basePath in new[] { BasePath, WebApiBasePath })
                app.MapGet(basePath + "/" + route, (HttpContext ctx) => Answer(ctx, s, () => handler(ctx)));
        }

        static void Post<T>(WebApplication app, PosStore s, string route, Func<T, object> handler)
        {
            foreach (var basePath in new[] { BasePath, WebApiBasePath })
                app.MapPost(basePath + "/" + route, async (HttpContext ctx) =>
                {
                    string text;
                    using (var reader = new StreamReader(ctx.Request.Body)) text = await reader.ReadToEndAsync();
                    T body;
                    try { body = JsonConvert.DeserializeObject<T>(text); }
                    catch (JsonException e) { await Fail(ctx, 400, e.Message); return; }
                    await Answer(ctx, s, () => handler(body));
                });
        }

        /// <summary>
        /// The handler runs and its answer is serialised under the store's lock, so no answer shows a
        /// half-applied change. A PosServerException becomes its status code with the message as body.
        /// </summary>
        static Task Answer(HttpContext ctx, PosStore s, Func<object> handler)
        {
            string json;
            try
            {
                lock (s.Sync)
                {
                    // The web api path serves the site of the server's own pos id only.
                    if (ctx.Request.RouteValues.TryGetValue("posId", out var posId) && (string)posId != s.PosId)
                        throw new PosServerException(404, "unknown pos id " + posId);
                    json = JsonConvert.SerializeObject(handler());
                }
            }
            catch (PosServerException e)
            {
                return Fail(ctx, e.StatusCode, e.Message);
            }
            catch (Exception e) when (e is NullReferenceException || e is InvalidOperationException || e is ArgumentException)
            {
                // A request missing what the route needs (no order in the body, ...).
                return Fail(ctx, 400, e.Message);
            }
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(json);
        }

        static Task Fail(HttpContext ctx, int status, string message)
        {
            Log($"{ctx.Request.Method} {ctx.Request.Path} -> {status} {message}");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            return ctx.Response.WriteAsync(message ?? string.Empty);
        }
    }

    /// <summary>
    /// A refusal the server answers with an HTTP status and a message (404 unknown order, 409 order
    /// held by another terminal, ...).
    /// </summary>
    public class PosServerException : Exception
    {
        public PosServerException(int statusCode, string message) : base(message) { StatusCode = statusCode; }
        public int StatusCode { get; }
    }
}
