/*
 * Checks that Loading_Scene moves on to Menu_Scene about 6 s after opening, with the bar above
 * 0.95 just before, and to Game_Scene after about 3 s once Loading_Lev is set.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Fresh {

	[Fact]
	public void Loading_opens_the_menu_after_6_s_and_a_level_after_3_s ()
	{
		var loading = Open<Loading_Script> ("Loading_Scene");
		Program.Wait (5.9f);
		Assert.Equal ("Loading_Scene", Scene);
		Assert.True (loading.Loading_bar.value > 0.95f);
		Program.Wait (0.2f);
		Assert.Equal ("Menu_Scene", Scene);

		Loading_Script.Loading_Lev = true;
		Open<Loading_Script> ("Loading_Scene");
		Program.Wait (2.9f);
		Assert.Equal ("Loading_Scene", Scene);
		Program.Wait (0.2f);
		Assert.Equal ("Game_Scene", Scene);
	}
}
