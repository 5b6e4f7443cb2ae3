using Xunit;

public class GameTests
{
	[Fact]
	public void MoodsClampToTheBarSpan ()
	{
		Boss.addToHappiness (60);
		Coworker.addToHappiness (60);
		Assert.Equal (50, Boss.getHappiness ());
		Assert.Equal (50, Coworker.getHappiness ());
		Boss.addToHappiness (-120);
		Coworker.addToHappiness (-120);
		Assert.Equal (-50, Boss.getHappiness ());
		Assert.Equal (-50, Coworker.getHappiness ());
	}
}
