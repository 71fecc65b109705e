using PriraVik.Desktop.ScriptService;
using Xunit;

namespace PriraVik.Tests.Mends99G
{
    public class ScriptServiceMendTests
    {
        public class Node
        {
            public string Name { get; set; }
            public Node Next { get; set; }
        }

        [Fact]
        public void ScriptForASelfReferencingNestedClassEndsAndNamesItWithDots()
        {
            string script = new ScriptService().GetScript(typeof(Node));

            Assert.Contains("obj.Next = new PriraVik.Tests.Mends99G.ScriptServiceMendTests.Node();", script);
            Assert.DoesNotContain("+", script);
        }
    }
}
