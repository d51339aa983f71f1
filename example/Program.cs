// dotnet run --project example -- climber|runner [seed]: builds that scene, then plays it from the
// commands typed on standard input, one a line, printing the status line after each.
using System;

try
{
	Host host = new Host(args.Length > 0 ? args[0] : "", args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount);
	Console.WriteLine(host.Status());
	string line;
	while ((line = Console.ReadLine()) != null) Console.WriteLine(host.Run(line));
	return 0;
}
catch (ArgumentException e)
{
	Console.Error.WriteLine(e.Message + " (dotnet run --project example -- climber|runner [seed])");
	return 1;
}
