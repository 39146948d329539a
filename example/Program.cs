using System;
using ReportsShared;

namespace Example
{
    // Prints the merged letter: example.exe templateUID recordUID datasetCode userUID
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Throws if there are fewer than four arguments or a UID that Guid.Parse rejects.
            Console.WriteLine(new MergeHelper().GetRtfFromRecord(Guid.Parse(args[0]), Guid.Parse(args[1]), args[2], Guid.Parse(args[3])));
        }
    }
}
