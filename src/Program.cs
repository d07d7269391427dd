/*
 * Crawls a page, from the first argument's URL when given, and prints every collected entry sorted
 * by key, tab-separated.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace professorinfo
{
    class Program
    {
        static async Task Main(string[] args)
        {
            if (args.Length > 0) webcrawl.url = args[0];
            await webcrawl.startcrawlerasync();
            foreach (var entry in webcrawl.proff.OrderBy(entry => entry.Key))
                Console.WriteLine($"{entry.Key}\t{entry.Value.name}\t{entry.Value.img}\t{entry.Value.email}");
        }
    }
}
