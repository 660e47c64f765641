using Xunit;

namespace MyopiaControl.Tests;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginPanel()
    {
        using var app = new App();
        var shown = app.WaitFor("LoginBt");
        Assert.Contains("Canvas/AccountPanel(Clone)/AccountInput [InputField", shown);
        Assert.Contains("Canvas/AccountPanel(Clone)/PasswordInput [InputField", shown);
        Assert.Contains("Canvas/AccountPanel(Clone)/LoginBt [Button]", shown);
        Assert.Contains("Canvas/AccountPanel(Clone)/RegisterBt (hidden)", shown);
    }
}
