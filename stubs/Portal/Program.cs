// Stand-in for the order portal's server, which can't be had here. It serves the SOAP 1.1 web service
// Webservices/SnelBestellen.asmx (GetCompanys, AddToCart, AddToCompanyCart) and the order list pages
// Bestellijst/{verbindingscode}/{debcode} over HTTPS on localhost, from the registered scanners and
// known articles in a data file (portal.xml beside it). Order lists are kept in memory only.
// Usage: Portal PORT DATAFILE CERT.pem KEY.pem (the script start does this).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace tns = "http://tempuri.org/";
var data = XDocument.Load(args[1]).Root;
var verbindingen = new ConcurrentDictionary<string, string>();
var bestellijsten = new ConcurrentDictionary<string, ConcurrentQueue<string>>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(int.Parse(args[0]),
    listen => listen.UseHttps(X509Certificate2.CreateFromPemFile(args[2], args[3]))));
var app = builder.Build();

app.MapPost("/Webservices/SnelBestellen.asmx", async (HttpRequest request) =>
{
    var operation = (await XDocument.LoadAsync(request.Body, LoadOptions.None, default)).Root.Element(soap + "Body").Elements().First();
    string Arg(string name) => (string)operation.Element(tns + name) ?? "";
    var name = operation.Name.LocalName;
    var reply = new XElement("SNELBESTELLEN", Answer(name, Arg("sleutelId"), Arg("deviceId"), Arg("eandata"), Arg("companycode")));
    var envelope = new XElement(soap + "Envelope", new XElement(soap + "Body",
        new XElement(tns + (name + "Response"), new XElement(tns + (name + "Result"), reply.ToString()))));
    return Results.Text(envelope.ToString(), "text/xml; charset=utf-8");
});

app.MapGet("/Bestellijst/{verbindingscode}/{debcode}", (string verbindingscode, string debcode) =>
    bestellijsten.TryGetValue(verbindingscode + "/" + debcode, out var bestellijst)
        ? Results.Content("<html><body><h1>Bestellijst</h1><ul>" + string.Concat(bestellijst.Select(artikel => "<li>" + WebUtility.HtmlEncode(artikel) + "</li>")) + "</ul></body></html>", "text/html")
        : Results.NotFound("Bestellijst niet gevonden"));

app.Run();

object[] Answer(string operation, string sleutelId, string deviceId, string eandata, string companycode)
{
    var scanner = data.Elements("scanner").FirstOrDefault(s => (string)s.Attribute("serienummer") == deviceId);
    if (scanner == null)
    {
        return [new XElement("FOUTMELDING", new XAttribute("melding", $"Scanner {deviceId} is niet geregistreerd in het portaal."))];
    }
    var companys = scanner.Elements("company");
    if (operation == "GetCompanys")
    {
        return [new XElement("COMPANYS", companys.Select(company => new XElement("COMPANY", company.Attributes())))];
    }
    if (operation == "AddToCart")
    {
        companycode = "";
    }
    else if (!companys.Any(company => (string)company.Attribute("code") == companycode))
    {
        return [new XElement("FOUTMELDING", new XAttribute("melding", $"Scanner {deviceId} bestelt niet voor {companycode}."))];
    }
    var verbinding = verbindingen.GetOrAdd(deviceId, _ => Guid.NewGuid().ToString("N"));
    var bestellijst = bestellijsten.GetOrAdd(MD5Hash(verbinding + sleutelId) + "/" + MD5Hash(companycode), _ => new ConcurrentQueue<string>());
    var artikelen = new XElement("ARTIKELEN");
    foreach (var barcode in eandata.Split(';', StringSplitOptions.RemoveEmptyEntries))
    {
        var artikel = data.Elements("artikel").FirstOrDefault(a => (string)a.Attribute("barcode") == barcode);
        if (artikel != null)
        {
            bestellijst.Enqueue(barcode + " " + (string)artikel.Attribute("omschrijving"));
        }
        artikelen.Add(new XElement("ARTIKEL", new XAttribute("barcode", barcode), new XAttribute("opmerking", artikel == null ? "Onbekende barcode" : "")));
    }
    return [artikelen, new XElement("VERBINDING", verbinding)];
}

// As the program computes it: MD5 of the ASCII bytes, uppercase hex.
static string MD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(input)));
