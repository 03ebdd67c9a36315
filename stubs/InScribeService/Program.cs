// Console start of the InScribe service stand-in (see InScribeService.cs):
//     dotnet run --project stubs/InScribeService -- [port] [data folder]
// The port defaults to 8780 and the data folder to the SampleData copied beside the program. Ctrl+C stops it.
using Solridex.Stubs.InScribeService;

var port = args.Length > 0 ? int.Parse(args[0]) : 8780;
var dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "SampleData");
using var service = new InScribeService(dataFolder, port);
Console.WriteLine($"InScribe service stand-in listening on {service.Endpoint} with the data in {dataFolder}; Ctrl+C stops it.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stopped.TrySetResult(); };
await stopped.Task;
