// Stands in for Android's com.unity3d.player.UnityPlayer: its static currentActivity, the game's activity on a stand-in phone (a test may put a paid one in its place).
namespace AndroidSide
{
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}
}
