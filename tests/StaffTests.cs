/*
 * Opens the staff screen and checks that TweenOn enables the credits' TweenPosition, which moves
 * them upward over a second.
 */
using Xunit;

public class StaffTests : Play
{
	[Fact]
	public void TweenOnStartsTheCreditsScroll()
	{
		Host.Start();
		Assert.Contains("label credits", Run("click goStaff", "show"));
		var scroll = Find("thanksTo").GetComponent<TweenPosition>();
		Assert.False(scroll.enabled);
		float y = scroll.transform.localPosition.y;
		Run("click TweenOn");
		Assert.True(scroll.enabled);
		Run("wait 1");
		Assert.True(scroll.transform.localPosition.y > y);
	}
}
