using PriraVik.Desktop.ScriptService;
using Xunit;

namespace PriraVik.Tests.DesktopScriptService
{
    public class ScriptServiceTests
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

            Assert.Contains("obj.Next = new PriraVik.Tests.DesktopScriptService.ScriptServiceTests.Node();", script);
            Assert.DoesNotContain("+", script);
        }
    }
}
