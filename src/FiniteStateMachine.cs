using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
/// <summary>
/// Generic state machine that finds per-state handlers by reflection and caches them per enum
/// value.
/// </summary>
public class FiniteStateMachine<EnumType> : MonoBehaviour{
	public class StateData
	{
		public Func<IEnumerator> StartState;
		public Action UpdateState;
		public Func<IEnumerator> EndState;
	};
	private Dictionary<EnumType, StateData> _cachedStates = new Dictionary<EnumType, StateData>();

	private StateData _currentStateData = null;
	private bool _isInStateCallInternal = false;
	private bool _needsStateChange = false;
	private EnumType _nextState;
	
	private EnumType _currentState;
	private EnumType _lastState;

	/// <summary>
	/// Leaving a state call runs any transition queued during it, so a change asked for inside a
	/// callback happens only after that callback returns.
	/// </summary>
	private bool _isInStateCall {
		get { return _isInStateCallInternal; }
		set {
			if (_isInStateCallInternal != value) {
				_isInStateCallInternal = value;
				//Execute next state change when we are no longer in a state call
				if (!_isInStateCallInternal && _needsStateChange) {
					_needsStateChange = false;
					currentState = _nextState;
				}
			}
		}
	}

	public EnumType currentState {
		get { return _currentState; }
		set {
			// The null check only matters for reference or nullable EnumType; the missing-data
			// check lets the first assignment of the default value still start that state.
			if (_currentState == null || !_currentState.Equals(value) || _currentStateData == null) {
				//Receiving a state change while in State.Start or State.End callback is bad. We'll cache the next
				//state to be executed when we're done.

				//If we're _isInStateCallInternal, we'll cache it and run it once the call is done.
				//Otherwise, we'll go on and execute the state change
				if (_isInStateCall) {
					_needsStateChange = true;
					_nextState = value;
				}				
				else {
					// Unless a call is in progress, the old state is saved before TransitionState
					// runs, so lastState can be read from the new state's Start.
					_lastState = _currentState;
					_currentState = value;
					TransitionState();
				}
			}
		}
	}

	public EnumType lastState {
		get { return _lastState; }
	}
	
	static void DoNothing() {}

	static IEnumerator DoNothingCoroutine()
	{
		yield break;
	}
	
	static IEnumerator DoActionCoroutine(Action a) {
		a();
		yield break;
	}
	
	protected virtual void Start(){}

	/// <summary>
	/// Update runs inside the call guard, so a state change made from an Update handler waits until
	/// that handler finishes.
	/// </summary>
	protected virtual void Update() {
		if (_currentStateData != null) {
			_isInStateCall = true;
			// A static handler has a null Target, so only instance handlers are called here.
			if (_currentStateData.UpdateState.Target != null)
				_currentStateData.UpdateState();
			_isInStateCall = false;	
		}
	}

	void TransitionState() {
		//End current state
		//Don't transition to new state in End callback

		if (_currentStateData != null && _currentStateData.EndState != null) {
			_isInStateCall = true;
			StartCoroutine(_currentStateData.EndState());
			_isInStateCall = false;
		}

		// A null state ends the current one and leaves the machine with no active state.
		if (_currentState == null) {
			_currentStateData = null;
			return;
		}

		//Start new state if we haven't cached it.

		if (!_cachedStates.TryGetValue(_currentState, out _currentStateData))
		{
			RegisterState(_currentState, this);
			_currentStateData = _cachedStates[_currentState];
		}

		//Don't transition to new state in Start callback
		_isInStateCall = true;
		StartCoroutine(_currentStateData.StartState());
		_isInStateCall = false;
	}

	/// <summary>
	/// Binds Start, Update and End handlers for one state value; calling it again on a registered
	/// value replaces them.
	/// </summary>
	public void RegisterState(EnumType stateVal, object stateObj)
	{
		StateData state;
		if (!_cachedStates.TryGetValue(stateVal, out state))
		{
			state = new StateData();
			_cachedStates[stateVal] = state;
		}

		state.StartState = ConfigureDelegate<Func<IEnumerator>>(stateVal, stateObj, "Start", DoNothingCoroutine);
		state.UpdateState = ConfigureDelegate<Action>(stateVal, stateObj, "Update", DoNothing);
		state.EndState = ConfigureDelegate<Func<IEnumerator>>(stateVal, stateObj, "End", DoNothingCoroutine);
	}

	T ConfigureDelegate<T>(EnumType stateVal, object stateObj, string methodRoot, T Default) where T : class
	{
		BindingFlags bindingFlags =
			BindingFlags.NonPublic |
			BindingFlags.Public |
			BindingFlags.Instance |
			BindingFlags.InvokeMethod |
			BindingFlags.Static;

		// On the machine itself, handlers are named after the state being registered, such as
		// "Idle_Start"; on another object they are named "StartState", "UpdateState" and "EndState".
		string methodName = stateObj == this ? stateVal.ToString() + "_" + methodRoot : methodRoot + "State";
		MethodInfo method = stateObj.GetType().GetMethod(methodName, bindingFlags);
		if (method != null)
		{
			//We've got this weird case where we want "Start" to be able to be a coroutine or a function, depending. So 
			// we basically create a wrapper around it.
			if (typeof(T) == typeof(Func<IEnumerator>) && method.ReturnType != typeof(IEnumerator))
			{
				Action wrapped = Delegate.CreateDelegate(typeof(Action), stateObj, method) as Action;
				Func<IEnumerator> f = () => { return DoActionCoroutine(wrapped); };
				return f as T;
			}
			return Delegate.CreateDelegate(typeof(T), stateObj, method) as T;
		}
		// A missing method falls back to the given do-nothing handler, so handlers are never null.
		return Default;
	}
}
