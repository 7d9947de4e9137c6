using System;

// Starts one game's example: `dotnet run --project example -- hotel` or `-- box`.
public static class Program
{
	public static int Main(string[] args)
	{
		string game = args.Length > 0 ? args[0] : "";
		if (game == "hotel")
			HotelExample.Run();
		else if (game == "box")
			BoxExample.Run();
		else
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- hotel|box");
			return 2;
		}
		return 0;
	}
}
