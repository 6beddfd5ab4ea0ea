/*
 * Checks Activate against the XML-parsing stub: markup in credentials must still parse, and a
 * parse error stays the last error until a later success clears it.
 */
using System.Xml;
using ActivationAPI;
using Xunit;

public class ActivateTests
{
    [Fact]
    public void CredentialsWithMarkupAreSet()
    {
        using (var activate = new Activate())
        {
            Assert.True(activate.setCommonOption("proxy<user>", "a&b\"c'd"));
            Assert.Null(activate.getLastError());
            // The using block disposes again, so a second Dispose must not throw.
            activate.Dispose();
        }
    }

    [Fact]
    public void BadOptionReportsParserErrorUntilNextSuccess()
    {
        using (var activate = new Activate())
        {
            Assert.False(activate.setOption("<option>"));
            string message = Assert.Throws<XmlException>(() => new XmlDocument().LoadXml("<option>")).Message;
            Assert.Equal(message, activate.getLastError());
            Assert.False(activate.setOption("<café></option>"));
            // Non-ASCII input; every error character must fit in one byte.
            Assert.All(activate.getLastError(), c => Assert.True(c <= '\u00FF'));
            Assert.True(activate.setCommonOption("user", "pass"));
            Assert.Null(activate.getLastError());
        }
    }
}
