// Stand-in for the Umeng game analytics SDK: records level events into the analytics event list.
namespace Umeng
{
	public class GA : Analytics
	{
		public static void StartLevel(string level) { Record("start_level:" + level); }
		public static void FinishLevel(string level) { Record("finish_level:" + level); }
	}
}
