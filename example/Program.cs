// The start: builds the scene, then plays the commands typed on standard input.
using System;

public static class Program
{
    public static void Main()
    {
        var driver = new CommandDriver();
        driver.Launch();
        driver.Run(Console.In);
    }
}
