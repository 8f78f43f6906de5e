using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void FirstLaunchShows500Cash ()
	{
		Play.Start ("MainMenu");
		Assert.Equal ("500", Play.Text ("totalcash"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalcash"));
	}
}
