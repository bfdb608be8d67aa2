// Writes a .resources file of blank placeholder images for the keys that designer code asks for.
// The product's art is not in the repository: every image here is an empty transparent bitmap of a
// size read from its key (NNxNN, or a trailing _NN times a _1_5x/_2x/_3x/_4x scale), every icon a blank 32 x 32 icon.
// Build and run under Mono (System.Drawing needs libgdiplus):
//   mcs tools/PlaceholderResources.cs -r:System.Drawing -out:/tmp/phres.exe
//   mono /tmp/phres.exe OUT.resources SOURCE.cs [SOURCE.cs ...]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;

static class PlaceholderResources
{
    static readonly Regex Designer = new Regex(
        @"(?:public|internal) static System\.Drawing\.(Bitmap|Icon) \w+ \{(?:(?!static System).)*?ResourceManager\.GetObject\(""([^""]+)""",
        RegexOptions.Singleline);
    static readonly Regex Component = new Regex(
        @"\(\(System\.Drawing\.(Bitmap|Icon|Image)\)\(resources\.GetObject\(""([^""]+)""\)\)\)");

    static int Main(string[] args)
    {
        var entries = new SortedDictionary<string, string>(StringComparer.Ordinal);
        for (int i = 1; i < args.Length; i++)
        {
            string text = File.ReadAllText(args[i]);
            foreach (Regex r in new[] { Designer, Component })
                foreach (Match m in r.Matches(text))
                    entries[m.Groups[2].Value] = m.Groups[1].Value;
        }
        using (var writer = new ResourceWriter(args[0]))
        {
            foreach (var e in entries)
            {
                if (e.Value == "Icon")
                    using (var bmp = new Bitmap(32, 32))
                        writer.AddResource(e.Key, Icon.FromHandle(bmp.GetHicon()));
                else
                {
                    Size size = SizeOf(e.Key);
                    writer.AddResource(e.Key, new Bitmap(size.Width, size.Height));
                }
            }
        }
        Console.WriteLine("{0}: {1} entries", args[0], entries.Count);
        return 0;
    }

    static Size SizeOf(string key)
    {
        Match m = Regex.Match(key, @"(\d+)x(\d+)");
        if (m.Success)
            return new Size(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        m = Regex.Match(key, @"_(\d+)(?:_|$)");
        int n = m.Success ? int.Parse(m.Groups[1].Value) : 16;
        if (n < 8 || n > 256) n = 16;
        if (key.EndsWith("_1_5x")) n = n * 3 / 2;
        else if ((m = Regex.Match(key, @"_([2-4])x$")).Success) n *= int.Parse(m.Groups[1].Value);
        return new Size(n, n);
    }
}
