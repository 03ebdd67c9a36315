// Console start of the Benchmark KB stand-in (see BenchmarkKbService.cs):
//     dotnet run --project stubs/BenchmarkKbService -- [port] [data folder]
// The port defaults to 8782 and the data folder to the SampleData copied beside the program; the folder's
// BenchmarkKbService.json holds the users and physicians. Ctrl+C stops it.
using System.Text.Json;
using Solridex.Stubs.BenchmarkKbService;

var port = args.Length > 0 ? int.Parse(args[0]) : 8782;
var dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "SampleData");
var data = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataFolder, "BenchmarkKbService.json")), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
using var service = new BenchmarkKbService(data.GetProperty("Users").Deserialize<Dictionary<string, string>>(), data.GetProperty("Physicians").Deserialize<Physician[]>(), port);
Console.WriteLine($"Benchmark KB stand-in listening on {service.Endpoint} with the data in {dataFolder}; Ctrl+C stops it.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stopped.TrySetResult(); };
await stopped.Task;
