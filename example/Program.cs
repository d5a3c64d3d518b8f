using System;
using System.IO;

/// <summary>
/// Starts the game as its host would and plays the commands from the file named as the argument,
/// or from stdin; with --stories, plays the story preview scene instead.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--stories")
        {
            new C_ExampleStories().f_Play(Console.Out, 40);
            return;
        }
        C_ExampleHost host = new C_ExampleHost(Console.Out);
        host.f_Print(host.f_Status());
        using (TextReader commands = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
        {
            host.f_Play(commands);
        }
    }
}
