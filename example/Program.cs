using System;

// The host's part of the game: Unity's place. It grows with the scenes the game loads.
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("ZalreLia: nothing joined yet.");
        return 0;
    }
}
