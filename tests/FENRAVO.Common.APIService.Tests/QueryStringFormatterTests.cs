/*
 * Tests that QueryStringFormatter percent-escapes values as UTF-8, repeats a key once per array
 * element, leaves out null and empty values and arrays, and adds no leading question mark.
 */
using Xunit;

namespace FENRAVO.Common.APIService
{
    public class QueryStringFormatterTests
    {
        [Fact]
        public void EscapesRepeatsAndLeavesOutEmptyValues()
        {
            QueryStringFormatter query = new QueryStringFormatter();
            query.Add("lead", "");
            query.Add("key", "a b&c");
            query.Add("term", new[] { "x=1", null, "", "é" });
            query.Add("none", (string[])null);
            query.Add("tail", (string)null);

            Assert.Equal("key=a%20b%26c&term=x%3D1&term=%C3%A9", query.ToString());
        }
    }
}
