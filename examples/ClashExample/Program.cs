namespace ClashExample
{
    using System;
    using System.Globalization;

    using TALLENEX.Shared.Clash;
    using TALLENEX.Shared.Geometry;

    /// <summary>
    /// Builds two box solids from the command line and runs the clash engine on them.
    /// Usage: ClashExample.exe ax ay az asx asy asz  bx by bz bsx bsy bsz
    /// (origin and size of box A, then of box B).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var numbers = new double[12];
            if (args.Length != 12 || !Array.TrueForAll(args, a => double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
            {
                Console.Error.WriteLine("Usage: ClashExample.exe ax ay az asx asy asz  bx by bz bsx bsy bsz");
                Console.Error.WriteLine("       (origin x y z and size x y z of box A, then of box B)");
                return 1;
            }
            for (var i = 0; i < 12; i++)
            {
                numbers[i] = double.Parse(args[i], CultureInfo.InvariantCulture);
            }

            var solidA = SolidBuilder.Box(new Vector3(numbers[0], numbers[1], numbers[2]), new Vector3(numbers[3], numbers[4], numbers[5]));
            var solidB = SolidBuilder.Box(new Vector3(numbers[6], numbers[7], numbers[8]), new Vector3(numbers[9], numbers[10], numbers[11]));

            var quickClash = ClashEngine.CheckQuickClash(solidA, solidB, null, null, 0.0, 0.0);
            Vector3 point;
            var clash = ClashEngine.CheckClash(solidA, solidB, false, out point);

            Console.WriteLine("Quick clash (bounding boxes): " + (quickClash ? "yes" : "no"));
            Console.WriteLine("Clash: " + (clash ? "yes" : "no"));
            if (clash)
            {
                Console.WriteLine("Clash point: " + string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", point.X, point.Y, point.Z));
            }
            return 0;
        }
    }
}
