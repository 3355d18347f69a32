/*
 * Stand-in for the accounting back end (not the real service, which cannot be reached here): an
 * ASP.NET Core minimal API with the endpoints the app calls, answering from data.json and from what
 * it was sent. A request whose Authorization header is not a token of the Auth0 stand-in
 * ("auth0|<connection>|<user>") gets 401. Uploaded invoices are kept in memory with their photo.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Valrovel.Api
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>
        /// Builds the back end; it listens where --urls says.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            builder.Services.AddSingleton(new BackEnd(Path.Combine(AppContext.BaseDirectory, "data.json")));
            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                var token = Regex.Match(context.Request.Headers.Authorization.ToString(), @"^auth0\|[^|]+\|([^|]+)$");
                if (!token.Success)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                context.Items["user"] = token.Groups[1].Value;
                await next();
            });

            app.MapGet("api/authorization", () => Results.Ok());
            app.MapGet("api/delegatesubscription", (HttpContext context, BackEnd backEnd) =>
                backEnd.SubscriptionsOf(User(context)).Select(s => new { Id = (int)s["Id"], CompanyName = (string)s["CompanyName"] }));
            app.MapPost("api/delegatesubscription", (HttpContext context, BackEnd backEnd, ChangeSubscription change) =>
            {
                var subscription = backEnd.Activate(User(context), change.Id);
                return subscription == null
                    ? Results.NotFound()
                    : Results.Created("api/delegatesubscription/" + change.Id, new { Id = change.Id, CompanyName = (string)subscription["CompanyName"] });
            });
            app.MapGet("api/company", (BackEnd backEnd) => backEnd.Companies());
            app.MapGet("api/country", (BackEnd backEnd) => backEnd.Data["countries"]);
            app.MapGet("api/label", (BackEnd backEnd) => backEnd.Data["labels"]);
            app.MapGet("api/taxrate", (BackEnd backEnd) => backEnd.Data["taxRates"]);
            app.MapPost("api/purchaseinvoice", async (HttpContext context, BackEnd backEnd) =>
            {
                var form = await context.Request.ReadFormAsync();
                var upload = JsonSerializer.Deserialize<PurchaseInvoiceUpload>(form["json"].ToString(), JsonSerializerOptions.Web);
                var photo = form.Files.GetFile("image/jpeg");
                using var bytes = new MemoryStream();
                if (photo != null)
                {
                    await photo.CopyToAsync(bytes);
                }
                var error = backEnd.Check(upload, bytes.Length);
                if (error != null)
                {
                    return Results.BadRequest(error);
                }
                var stored = backEnd.Store(User(context), upload, bytes.ToArray());
                return stored == null ? Results.BadRequest("no administration for this user") : Results.Created("api/purchaseinvoice/" + stored.Id, stored);
            }).DisableAntiforgery();

            return app;
        }

        private static string User(HttpContext context)
        {
            return (string)context.Items["user"];
        }
    }

    public record ChangeSubscription(int Id);

    public record PurchaseInvoiceUpload(Guid CompanyId, string CompanyName, Guid LabelId, int TaxRateId, DateTime InvoiceDate, string InvoiceNumber, decimal Amount);

    public record StoredInvoice(int Id, string User, int SubscriptionId, PurchaseInvoiceUpload Invoice, int PhotoSize, [property: JsonIgnore] byte[] Photo);

    /// <summary>
    /// The back end's data: data.json's lists, each user's active administration and the invoices
    /// stored.
    /// </summary>
    public class BackEnd
    {
        public BackEnd(string dataFile)
        {
            Data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
        }

        public JsonObject Data { get; }

        /// <summary>
        /// Each user's active administration, by subscription id.
        /// </summary>
        public Dictionary<string, int> Active { get; } = new Dictionary<string, int>();

        public List<StoredInvoice> Invoices { get; } = new List<StoredInvoice>();

        private IEnumerable<JsonNode> List(string name)
        {
            return Data[name].AsArray();
        }

        public IEnumerable<JsonNode> SubscriptionsOf(string user)
        {
            return List("subscriptions").Where(s => s["Users"].AsArray().Any(u => (string)u == user));
        }

        /// <summary>
        /// Makes the subscription the user's active one; null when the user may not use it.
        /// </summary>
        public JsonNode Activate(string user, int id)
        {
            var subscription = SubscriptionsOf(user).FirstOrDefault(s => (int)s["Id"] == id);
            if (subscription != null)
            {
                lock (Active)
                {
                    Active[user] = id;
                }
            }
            return subscription;
        }

        /// <summary>
        /// The companies, each with its country in place of its CountryId.
        /// </summary>
        public IEnumerable<JsonNode> Companies()
        {
            return List("companies").Select(c =>
            {
                var company = c.DeepClone().AsObject();
                var countryId = (int?)company["CountryId"];
                company.Remove("CountryId");
                company["Country"] = List("countries").FirstOrDefault(country => (int)country["Id"] == countryId)?.DeepClone();
                return company;
            });
        }

        /// <summary>
        /// Why the upload can't be stored, or null when it can.
        /// </summary>
        public string Check(PurchaseInvoiceUpload upload, long photoSize)
        {
            if (!List("labels").Any(l => (Guid)l["Id"] == upload.LabelId))
            {
                return "unknown label";
            }
            if (!List("taxRates").Any(t => (int)t["Id"] == upload.TaxRateId))
            {
                return "unknown tax rate";
            }
            if (upload.CompanyId != Guid.Empty ? !List("companies").Any(c => (Guid)c["Id"] == upload.CompanyId) : string.IsNullOrWhiteSpace(upload.CompanyName))
            {
                return "unknown company";
            }
            return photoSize == 0 ? "no photo" : null;
        }

        /// <summary>
        /// Stores the invoice for the user's active administration (else the first the user may
        /// use); null when the user has none.
        /// </summary>
        public StoredInvoice Store(string user, PurchaseInvoiceUpload upload, byte[] photo)
        {
            lock (Active)
            {
                int subscriptionId;
                if (!Active.TryGetValue(user, out subscriptionId))
                {
                    var first = SubscriptionsOf(user).FirstOrDefault();
                    if (first == null)
                    {
                        return null;
                    }
                    subscriptionId = (int)first["Id"];
                }
                var stored = new StoredInvoice(Invoices.Count + 1, user, subscriptionId, upload, photo.Length, photo);
                Invoices.Add(stored);
                Console.WriteLine("Stored invoice {0} for administration {1}: {2:yyyy-MM-dd} {3} {4} {5}, {6}, photo of {7} bytes",
                    stored.Id, subscriptionId, upload.InvoiceDate, upload.CompanyName ?? upload.CompanyId.ToString(), upload.InvoiceNumber,
                    upload.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture), upload.LabelId, photo.Length);
                return stored;
            }
        }
    }
}
