// Stand-in for the InControl input library's types named by the game's input code; they hold nothing.
namespace InControl
{
	public class BindingSource { }
	public class BindingListenOptions { }
	public class InputDevice { }
}
