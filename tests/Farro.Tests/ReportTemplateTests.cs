using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Farro.Tests
{
    /// <summary>
    /// Report_Click fills its Word template by search and replace, so the template must hold every
    /// placeholder that it passes, each as one run, and each passage marker twice in one paragraph.
    /// </summary>
    public class ReportTemplateTests
    {
        static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        [Theory]
        [InlineData("FPlateWindow")]
        [InlineData("RBeamWindow")]
        [InlineData("TBeamWindow")]
        [InlineData("RColumnWindow")]
        [InlineData("WallWindow")]
        public void Template_holds_what_its_window_fills_in(string window)
        {
            string farro = Path.Combine(SourceFolder(), "..", "..", "src", "Farro");
            string code = File.ReadAllText(Path.Combine(farro, window + ".xaml.cs"));
            string template = Regex.Match(code, @"Properties\.Resources\.(\w+)").Groups[1].Value;
            XDocument document;
            using (var zip = ZipFile.OpenRead(Path.Combine(farro, "Resources", template + ".docx")))
            using (var stream = zip.GetEntry("word/document.xml").Open())
                document = XDocument.Load(stream);
            var runs = document.Descendants(w + "t").Select(t => t.Value).ToList();
            var paragraphs = document.Descendants(w + "p").Select(p => string.Concat(p.Descendants(w + "t").Select(t => t.Value))).ToList();

            // The wildcard patterns that delete a passage name the same markers as the plain calls.
            var texts = Regex.Matches(code, @"FindAndReplace\(\w+,\s*@?""([^""(][^""]*)""").Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.True(texts.Count > 60);
            foreach (string text in texts)
            {
                if (text.StartsWith("["))
                {
                    var counts = paragraphs.Select(p => Regex.Matches(p, Regex.Escape(text)).Count).Where(n => n > 0);
                    Assert.Equal(new[] { 2 }, counts);
                }
                else
                {
                    Assert.Contains(text, runs);
                }
            }
        }

        static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }
    }
}
