using Xunit;

public class StartTests
{
    [Fact]
    public void Job01_FacebookSignInLoadsAReturningPlayer()
    {
        Play.SignedIn();
        Assert.Contains("USER_DETAILS_GET", Play.Events());
        Assert.Contains("MY_GARAGE_GET", Play.Events());
        Assert.Equal("1001", UserDetails.instance.User_id);
    }
}
