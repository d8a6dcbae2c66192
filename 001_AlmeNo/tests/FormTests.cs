/*
 * Tests that the program's window releases itself when disposed.
 */
using Xunit;

namespace AlmeNo.Tests;

public class FormTests
{
    [Fact]
    public void DisposeReleasesTheWindow()
    {
        var form = new Form();
        form.Dispose();
        Assert.True(form.IsDisposed);
    }
}
