/*
 * A program that carries Newtonsoft.Json as a resource and lets HookResolver load it.
 */
using Newtonsoft.Json;

namespace Seas0nPass
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            new HookResolver();
            Program.Print(args);
        }

        // A method of its own, so that the library is first needed after the resolver exists.
        private static void Print(string[] args)
        {
            System.Console.WriteLine(JsonConvert.SerializeObject(args));
        }
    }
}
