/*
 * Passes the first two command-line arguments to setCommonOption, then prints a confirmation or
 * the last error and exits with 0 on success or 1 otherwise.
 */
using System;
using ActivationAPI;

public static class Program
{
    public static int Main(string[] args)
    {
        using (var activate = new Activate())
        {
            if (activate.setCommonOption(args[0], args[1]))
            {
                Console.WriteLine("Proxy credentials are set.");
                return 0;
            }
            Console.WriteLine(activate.getLastError());
            return 1;
        }
    }
}
