/*
 * Loads DG.MiniHTMLTextBox and reads its static non-public Resources properties by reflection:
 * htmlContent and the icon_ ones. All 19 must return a value, and the HTML must hold the
 * <!--##COPY--> marker.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace Program.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryResourcePropertyFindsItsResource()
        {
            var type = Assembly.Load("DG.MiniHTMLTextBox").GetType("DG.MiniHTMLTextBox.Properties.Resources");
            var props = type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.Name == "htmlContent" || p.Name.StartsWith("icon_")).ToList();
            Assert.Equal(19, props.Count);
            Assert.All(props, p => Assert.NotNull(p.GetValue(null)));
            Assert.Contains("<!--##COPY-->", (string)type.GetProperty("htmlContent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        }
    }
}
