using Xunit;

namespace MyopiaControl.Tests;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginPanel()
    {
        using var app = new App();
        var shown = app.WaitFor("LoginBt");
        Assert.Contains(App.Login + "/AccountInput [InputField", shown);
        Assert.Contains(App.Login + "/PasswordInput [InputField", shown);
        Assert.Contains(App.Login + "/LoginBt [Button]", shown);
        Assert.Contains(App.Login + "/RegisterBt (hidden)", shown);
        // No update source answers here; the login is unmasked all the same.
        app.Expect(App.Unmasked);
    }
}
