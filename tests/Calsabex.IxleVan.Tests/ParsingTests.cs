using System.Text;
using App.Uploads;
using Xunit;

namespace Calsabex.IxleVan.Tests
{
    public class ParsingTests
    {
        [Fact]
        public void HeaderParserReadsHeadersSplitAcrossBuffers()
        {
            HeaderParser parser = new HeaderParser(Encoding.UTF8);
            byte[] first = Encoding.UTF8.GetBytes("A: 1\r\nB:");
            byte[] second = Encoding.UTF8.GetBytes(" two\r\n\r\nbody");

            Assert.Equal(first.Length, parser.Parse(first, 0));
            Assert.False(parser.FoundHeaders);
            Assert.Equal(second.Length - 4, parser.Parse(second, 0));
            Assert.True(parser.FoundHeaders);
            Assert.Equal("1", parser.Headers["A"]);
            Assert.Equal("two", parser.Headers["B"]);

            parser.Reset();
            Assert.Equal(7, parser.Parse(Encoding.UTF8.GetBytes("A: 1\r\n\r"), 0));
            Assert.Equal(1, parser.Parse(Encoding.UTF8.GetBytes("\nbody"), 0));
            Assert.Equal("1", parser.Headers["A"]);
        }

        [Fact]
        public void SplitQuotedListKeepsQuotedDelimiters()
        {
            Assert.Equal(new[] { "a", "\"b;c\"", "d" }, HelperUtilities.SplitQuotedList("a;\"b;c\";d"));
        }
    }
}
