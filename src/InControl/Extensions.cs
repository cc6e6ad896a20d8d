namespace InControl
{
	/// <summary>
	/// Listen gets the device to read from and returns the binding it detected. Reset clears any
	/// partial progress between attempts.
	/// </summary>
	public interface BindingSourceListener
	{
		void Reset();
		BindingSource Listen(BindingListenOptions listenOptions, InputDevice device);
	}


	/// <summary>
	/// Why a binding would be refused. None means it was accepted, and the two duplicate cases
	/// differ in scope: one action or the whole set.
	/// </summary>
	public enum BindingSourceRejectionType
	{
		None,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet
	}


	public enum BindingSourceType
	{
		None,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource
	}


	/// <summary>
	/// This interface allows retrieval of raw analog button device readings.
	/// </summary>
	public interface InputControlSource
	{
		/// <summary>
		/// The same control read two ways: GetValue as an analog amount, GetState as pressed or
		/// not.
		/// </summary>
		float GetValue(InputDevice inputDevice);
		bool GetState(InputDevice inputDevice);
	}


	/// <summary>
	/// Represents an input control.
	/// </summary>
	public interface IInputControl
	{
		/// <summary>
		/// Gets a value indicating whether user has changed this control recently; specifically this frame.
		/// </summary>
		/// <value><c>true</c> if user has changed; otherwise, <c>false</c>.</value>
		bool HasChanged { get; }


		/// <summary>
		/// Gets a value indicating whether the control is currently active.
		/// </summary>
		/// <value><c>true</c> if this instance is pressed; otherwise, <c>false</c>.</value>
		bool IsPressed { get; }


		/// <summary>
		/// Gets a value indicating whether this control was was activated this frame.
		/// </summary>
		/// <value><c>true</c> if this was pressed this frame; otherwise, <c>false</c>.</value>
		bool WasPressed { get; }


		/// <summary>
		/// Gets a value indicating whether this control was was deactivated this frame.
		/// </summary>
		/// <value><c>true</c> if this was released this frame; otherwise, <c>false</c>.</value>
		bool WasReleased { get; }
	}
}
