// The start: does what the Unity player would do for the game. It loads "Title Screen", then runs the host
// actions read one a line from the file named on the command line, or from standard input.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Host.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            try
            {
                string output = Host.Do(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + line.Trim() + ": " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }
        return 0;
    }
}
