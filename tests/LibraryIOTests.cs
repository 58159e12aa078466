using System;
using System.IO;
using TORRADOR.Library.IO.Csv;
using TORRADOR.Library.IO.Ini;
using Xunit;

namespace TORRADOR.Tests
{
    public class LibraryIOTests
    {
        [Fact]
        public void IniFileRoundTripsClassicAndDataSections()
        {
            var ini = new IniFile();
            ini["Server", "host"] = "localhost";
            // The value holds '=' on purpose: reading back "a=b" under key "url" shows the line is
            // split at its first '=' only.
            ini["Server", "url"] = "a=b";
            // The first list gives column names, so rows can be read by name; the rows follow.
            ini.AddSection(new DataIniSection("Named", new[] { "id", "name" }, new[] { new[] { "1", "one" }, new[] { "2", "two" } }));
            // No column names here, so this section can be read by index only.
            ini.AddSection(new DataIniSection("Plain", new[] { new[] { "x", "y", "z" } }));
            ini.AddSection(new IniSection("Empty"));
            var path = Path.Combine(Repo.TempDir(), "round.ini");

            IniWriter.Write(path, ini);
            var read = IniReader.Read(path);

            // Section order must survive the round trip, including a section with no entries.
            Assert.Equal(new[] { "Server", "Named", "Plain", "Empty" }, read.Sections.Keys);
            Assert.Equal("localhost", read["Server", "host"]);
            Assert.Equal("a=b", read["Server", "url"]);
            Assert.Equal("two", read["Named", 1, "name"]);
            Assert.Equal("1", read["Named", 0, 0]);
            Assert.Equal("z", read["Plain", 0, 2]);
            // Comparing the text forms checks the whole data section, not just the cells read
            // above.
            Assert.Equal(ini["Named"].ToString(), read["Named"].ToString());
        }

        [Fact]
        public void IniLookupErrors()
        {
            // "#" starts a comment. Triple brackets open a data section whose first line is its
            // column names; double brackets open one without names.
            var ini = IniReader.Read(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(
                "# comment\n[Classic]\nk=v\n\n[[[Named]]]\na,b\n1,2\n[[Plain]]\n3,4\n")));

            Assert.Equal("2", ini["Named", 0, "b"]);
            Assert.Contains("not recognised", Assert.Throws<Exception>(() => ini["Named", 0, "c"]).Message);
            Assert.Contains("no column names", Assert.Throws<Exception>(() => ini["Plain", 0, "a"]).Message);
            Assert.Contains("missing required field", Assert.Throws<Exception>(() => ini["Classic", "x"]).Message);
            Assert.Contains("missing required section", Assert.Throws<Exception>(() => ini["Nope", "k"]).Message);
            Assert.Contains("Cannot query section", Assert.Throws<Exception>(() => ini["Classic", 0, "a"]).Message);
            // This overload refuses null column names.
            Assert.Throws<Exception>(() => new DataIniSection("NoNames", null, 2));
        }

        /// <summary>
        /// Keeps the options it is handed, so the test can see what reaches the stream overload.
        /// </summary>
        private class OptionsWriter : TORRADOR.Library.IO.Writer
        {
            public object Options;

            protected override void Write(Stream stream, object data, object options)
            {
                Options = options;
            }

            public void WriteFile(string filePath, object options)
            {
                // The base class's path overload must pass this exact options object on to the
                // stream overload.
                Write(filePath, null, options);
            }
        }

        [Fact]
        public void WritingToAPathHandsOnTheOptions()
        {
            var writer = new OptionsWriter();
            var options = new object();

            writer.WriteFile(Path.Combine(Repo.TempDir(), "options.txt"), options);

            Assert.Same(options, writer.Options);
        }

        [Fact]
        public void CsvRoundTripAndInconsistentColumns()
        {
            var path = Path.Combine(Repo.TempDir(), "data.csv");
            var rows = new[] { new[] { "date", "amount" }, new[] { "2012-01-02", "12.50" } };

            CsvWriter.Write(path, rows);

            Assert.Equal(rows, CsvReader.Read(path));
            // A three-column row after two-column rows makes the file inconsistent, and Read
            // throws.
            File.AppendAllText(path, "a,b,c\n");
            Assert.Throws<InvalidDataException>(() => CsvReader.Read(path));
        }

        [Fact]
        public void ReadingAMissingFileThrows()
        {
            Assert.Throws<FileNotFoundException>(() => CsvReader.Read(Path.Combine(Repo.TempDir(), "none.csv")));
            Assert.Throws<FileNotFoundException>(() => IniReader.Read(Path.Combine(Repo.TempDir(), "none.ini")));
        }
    }
}
