// Writes a .resources file of blank placeholder images for the keys that designer code asks for.
// The product's art is not in the repository: every image here is an empty transparent bitmap of a
// size read from its key (NNxNN, or a trailing _NN times a _1_5x/_2x/_3x/_4x scale), every icon a blank 32 x 32 icon,
// every image list stream as many blank 16 x 16 images as the designer code names keys for.
// Build and run under Mono (System.Drawing needs libgdiplus):
//   mcs tools/PlaceholderResources.cs -r:System.Drawing -r:System.Windows.Forms -out:/tmp/phres.exe
//   mono /tmp/phres.exe OUT.resources SOURCE.cs [SOURCE.cs ...]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;

static class PlaceholderResources
{
    static readonly Regex Designer = new Regex(
        @"(?:public|internal) static System\.Drawing\.(Bitmap|Icon) \w+ \{(?:(?!static System).)*?ResourceManager\.GetObject\(""([^""]+)""",
        RegexOptions.Singleline);
    static readonly Regex ImageStream = new Regex(
        @"this\.(\w+)\.ImageStream = \(\(System\.Windows\.Forms\.ImageListStreamer\)\(resources\.GetObject\(""([^""]+)""\)\)\)");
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
            foreach (Match m in ImageStream.Matches(text))
                entries[m.Groups[2].Value] = "ImageList" + Regex.Matches(text,
                    @"this\." + m.Groups[1].Value + @"\.Images\.SetKeyName\(").Count;
        }
        using (var writer = new ResourceWriter(args[0]))
        {
            foreach (var e in entries)
            {
                if (e.Value == "Icon")
                    using (var bmp = new Bitmap(32, 32))
                        writer.AddResource(e.Key, Icon.FromHandle(bmp.GetHicon()));
                else if (e.Value.StartsWith("ImageList"))
                    writer.AddResource(e.Key, BlankImageStream(int.Parse(e.Value.Substring(9))));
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

    // Mono hands out an ImageListStreamer whose image size and image fields are unset, and it then fails to
    // serialize; they are filled in here.
    static object BlankImageStream(int count)
    {
        var list = new System.Windows.Forms.ImageList();
        var images = new Image[Math.Max(count, 1)];
        for (int i = 0; i < images.Length; i++)
            list.Images.Add(images[i] = new Bitmap(16, 16));
        object stream = list.ImageStream;
        const BindingFlags Fields = BindingFlags.NonPublic | BindingFlags.Instance;
        stream.GetType().GetField("image_size", Fields).SetValue(stream, list.ImageSize);
        stream.GetType().GetField("images", Fields).SetValue(stream, images);
        return stream;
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
