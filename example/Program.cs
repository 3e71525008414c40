// Starts the game and reads commands from standard input: tap NAME, wait SECONDS, show.
using System;

public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			host.Command(line);
	}
}
