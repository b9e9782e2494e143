// Stand-in for the meter password web service, which cannot be had here. It loads a JSON file that
// maps each PCB id to its password container, keeps it in memory and answers the three calls that
// ServiceUrls addresses; an unknown PCB id gets 404.
// Usage: PasswordService <data file> <address, such as http://127.0.0.1:5000>
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd;
using Newtonsoft.Json;

var meters = JsonConvert.DeserializeObject<Dictionary<string, MeterPwdDb>>(File.ReadAllText(args[0]));

var app = WebApplication.Create();
app.Urls.Add(args[1]);

IResult ForMeter(string pcbId, Func<MeterPwdDb, IResult> answer) =>
    meters.TryGetValue(pcbId, out MeterPwdDb meter) ? answer(meter) : Results.NotFound();

app.MapGet("/Genesis/GetPassword", (string pcbId) =>
    ForMeter(pcbId, meter => Results.Text(JsonConvert.SerializeObject(meter.Password), "application/json")));

app.MapGet("/Genesis/SetPassword", (string pcbId, string password) =>
    ForMeter(pcbId, meter =>
    {
        meter.Password = password;
        return Results.Text("Password stored");
    }));

app.MapGet("/Genesis/GetPasswordContainer", (string pcbId) =>
    ForMeter(pcbId, meter => Results.Text(JsonConvert.SerializeObject(meter), "application/json")));

app.Run();
