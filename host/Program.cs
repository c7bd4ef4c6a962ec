using System;
using System.IO;

/// <summary>
/// dotnet run --project host -- [scene] [script]: starts the scene (cat by default) and reads one
/// command a line from the script, else from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "cat";
        TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
        GameHost.Start(scene);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            GameHost.Execute(line);
        }
        GameHost.Quit();
        return 0;
    }
}
