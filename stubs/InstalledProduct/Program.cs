// Stand-in for the installed product's program file: the service pack installer only reads its file
// version and checks that it is not in use.
using System;

static class Program
{
    static void Main()
    {
        Console.WriteLine("AvSystem 9.0E revision 3 (stand-in)");
    }
}
