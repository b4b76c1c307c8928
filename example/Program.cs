using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Xps;
using Aspose.Xps.XpsModel;

namespace Example
{
    /// <summary>
    /// Builds a one-page document with a path, a gradient-filled rectangle and a line of glyphs,
    /// saves it as XPS, loads it back, prints the counts, and saves it as PDF and PNG.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string outputDirectory = args.Length > 0 ? args[0] : "example-output";
            Directory.CreateDirectory(outputDirectory);
            string xpsPath = Path.Combine(outputDirectory, "example.xps");

            XpsDocument document = new XpsDocument();

            XpsPath path = document.AddPath(document.CreatePathGeometry("M 100,100 L 300,100 300,250 100,250 Z"));
            path.Stroke = document.CreateSolidColorBrush(Color.Navy);
            path.StrokeThickness = 4f;

            List<XpsGradientStop> stops = new List<XpsGradientStop>
            {
                document.CreateGradientStop(Color.Gold, 0f),
                document.CreateGradientStop(Color.SeaGreen, 1f),
            };
            XpsPath gradientPath = document.AddPath(document.CreatePathGeometry("M 100,300 L 500,300 500,500 100,500 Z"));
            gradientPath.Fill = document.CreateLinearGradientBrush(stops, new PointF(100f, 300f), new PointF(500f, 500f));

            XpsGlyphs glyphs = document.AddGlyphs("Arial", 24f, FontStyle.Regular, 100f, 600f, "Hello from the example");
            glyphs.Fill = document.CreateSolidColorBrush(Color.Black);

            document.Save(xpsPath);

            // Loading a saved package stops where hidden strings meet real values (README, hidden strings).
            try
            {
                XpsDocument loaded = new XpsDocument(xpsPath, new XpsLoadOptions());
                Console.WriteLine("Documents: {0}", loaded.DocumentCount);
                Console.WriteLine("Pages: {0}", loaded.TotalPageCount);
                Console.WriteLine("Elements on page 1: {0}", loaded.Page.Count);
            }
            catch (Exception e)
            {
                Console.WriteLine("Loading stopped: {0}", e.Message);
            }

            document.Save(Path.Combine(outputDirectory, "example.pdf"), new PdfSaveOptions());
            document.Save(Path.Combine(outputDirectory, "example.png"), new PngSaveOptions());
            Console.WriteLine("Saved XPS, PDF and PNG to {0}", Path.GetFullPath(outputDirectory));
            return 0;
        }
    }
}
