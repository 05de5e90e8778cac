/*
 * Unit tests for the PFSearch helpers around the search: docx text extraction from a package built
 * on the spot, word shingles and their hashes, file-lock detection, the connection check through
 * the default proxy, random colors and resource strings. The assembly attribute turns off parallel
 * runs because these tests and the search tests change static state the library shares. Temporary
 * files are deleted and the proxy is restored in finally blocks, so a failed assertion leaves
 * nothing behind.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PFSearch;
using Xunit;

// The library keeps static state (engine rotation, engine addresses, default proxy).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PFSearch.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void DocxToTextKeepsTabsBreaksAndParagraphs()
        {
            // A GUID name keeps each run from reusing a leftover file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            using (var package = Package.Open(path, FileMode.Create))
            {
                // The package holds only the main document part and a root relationship pointing
                // to it.
                var part = package.CreatePart(new Uri("/word/document.xml", UriKind.Relative),
                    "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                using (var writer = new StreamWriter(part.GetStream()))
                {
                    writer.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" +
                        "<w:p><w:r><w:t>Hello</w:t><w:tab/><w:t>world</w:t></w:r></w:p>" +
                        "<w:p><w:r><w:t>Line one</w:t><w:br/></w:r><w:r><w:t>Line two</w:t></w:r></w:p>" +
                        "</w:body></w:document>");
                }
                package.CreateRelationship(part.Uri, TargetMode.Internal,
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
            }
            try
            {
                string nl = Environment.NewLine;
                // Expected mapping: w:tab becomes a tab, w:br one newline, and each w:p ends with
                // two newlines. So "Line one", a break and "Line two" give "Line one", newline,
                // "Line two", newline, newline.
                Assert.Equal("Hello\tworld" + nl + nl + "Line one" + nl + "Line two" + nl + nl, new DocxToText(path).ExtractText());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ShinglesSlideByOneWordAndMatchPageShingles()
        {
            string text = "alpha beta gamma delta alpha beta";

            // Six words in windows of two give five pairs, but only four are expected. The
            // repeated "alpha beta" at the end appears once.
            var groups = TextUtils.GetShinglesByCriteria(false, 2, text);
            Assert.Equal(new[] { "alpha beta", "beta gamma", "gamma delta", "delta alpha" }, groups.Select(s => s.OriginalText));

            // Fast check with length 0 yields single words, and the comma after "alpha" is not
            // kept.
            Assert.Equal(new[] { "alpha", "beta", "gamma" }, TextUtils.GetShinglesByCriteria(true, 0, "alpha, beta gamma").Select(s => s.OriginalText));

            var pageShingles = TextUtils.GetResultShingles(false, 2, text, "http://page");
            // Page shingles must hash exactly like document shingles of the same text, or no match
            // could be found.
            Assert.Equal(groups.Select(s => s.Hash), pageShingles.Select(s => s.Hash));

            string spaced = "alpha  beta gamma delta";
            // The double space must not change the hashes on either side.
            Assert.Equal(TextUtils.GetResultShingles(false, 3, spaced, "http://page").Select(s => s.Hash), TextUtils.GetShinglesByCriteria(false, 3, spaced).Select(s => s.Hash));
        }

        [Fact]
        public void IsFileLockedWhileOpenOrMissing()
        {
            string path = Path.GetTempFileName();
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                // A file held open with FileShare.None counts as locked. Once closed it does not,
                // and a deleted file counts as locked again.
                Assert.True(GeneralUtils.IsFileLocked(path));
            }
            Assert.False(GeneralUtils.IsFileLocked(path));
            File.Delete(path);
            Assert.True(GeneralUtils.IsFileLocked(path));
        }

        [Fact]
        public void InternetConnectionGoesThroughTheDefaultProxy()
        {
            var saved = WebRequest.DefaultWebProxy;
            // Port 0 lets the system pick a free port. This listener acts as the proxy the check
            // must go through.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            try
            {
                Task<string> request = Task.Run(() =>
                {
                    using (var client = proxy.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var head = new StringBuilder();
                        var buffer = new byte[4096];
                        // Reads until the blank line that ends the request head, which is returned
                        // to check the requested host.
                        while (!head.ToString().Contains("\r\n\r\n"))
                            head.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
                        // A minimal 200 answer with a two-byte body, closing the connection
                        // afterwards.
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        stream.Write(answer, 0, answer.Length);
                        return head.ToString();
                    }
                });
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                Assert.True(GeneralUtils.IsInternetConnectionAvailable());
                Assert.Contains("www.google.com", request.Result);

                proxy.Stop();
                // With the proxy stopped, the connection is refused and the check must report
                // false.
                Assert.False(GeneralUtils.IsInternetConnectionAvailable());
            }
            finally
            {
                proxy.Stop();
                // Restores the process-wide proxy so later tests are not routed to a closed port.
                WebRequest.DefaultWebProxy = saved;
            }
        }

        [Fact]
        public void RandomColorSkipsUnreadableColors()
        {
            var skipped = new[] { "White", "Black", "Transparent", "Window", "WindowText", "ControlDark" };
            // 300 draws make it likely that any skipped name would show up if it could be chosen.
            for (int i = 0; i < 300; i++)
            {
                Assert.DoesNotContain(GeneralUtils.GetRandomColor().Name, skipped);
            }
        }

        [Fact]
        public void MessagesResolveFromTheEmbeddedResource()
        {
            Assert.Equal("Total 12 % of the content was plagiarized.", string.Format(strings.TotalPlagiarizedContent, 12));
            Assert.Equal("Error opening file", strings.ErrorOpeningFile);
        }
    }
}
