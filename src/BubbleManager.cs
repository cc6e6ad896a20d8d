/*
 * Keeps one scene-wide instance that creates fixed pools of score and token bubble objects in
 * Start and reuses them in rotation. Each Create call takes the object at the current index, sets
 * it up through its PointsBubble or TokenBubble component, and moves the index on, wrapping to
 * zero. With ten score slots, the eleventh request reuses the first object. A separate prize
 * object is built from the token prefab and is set up again in place on each prize request. Create
 * calls need Start to have filled the arrays first.
 */
using UnityEngine;

public class BubbleManager : MonoBehaviour 
{
	GameObject[] Scores;
	int ScoreIndex = 0;
	const int SCORE_COUNT = 10;

	GameObject[] Tokens;
	int TokenIndex = 0;
	const int TOKEN_COUNT = 2;

	GameObject Prize;

	public GameObject ScorePrefab;
	public GameObject TokenPrefab;

	GameObject EventEnergyPrefab;


	#region Singleton
	static  BubbleManager _instance = null;
	protected BubbleManager(){}

	public static BubbleManager GetInstance()
	{
		return _instance;
	}
	#endregion



	protected void Awake()
	{
		if( _instance != null && _instance != this)
		{
			// A duplicate is destroyed and leaves _instance to the first.
			Destroy( gameObject );
			return;
		}

		_instance = this;	
	}

	void Start()
	{
		// The pools are filled once here, so ScorePrefab and TokenPrefab must be assigned before
		// Start runs.
		Scores = new GameObject[SCORE_COUNT];
		for( int index = 0; index < SCORE_COUNT; index++ )
		{
			Scores[ index ] = Instantiate( ScorePrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		}
		ScoreIndex = 0;

		Tokens = new GameObject[TOKEN_COUNT];
		for( int index = 0; index < TOKEN_COUNT; index++ )
		{
			Tokens[ index ] = Instantiate( TokenPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
		}
		TokenIndex = 0;

		Prize = Instantiate( TokenPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
	}



	// Util functions
	public void CreateScoreBubble( int score, Vector3 pos, int bonus, int maxBonus, int multiplier )
	{
		// If more than SCORE_COUNT bubbles are requested before earlier ones finish, the oldest
		// object is set up again for the newest request.
		GameObject go = Scores[ ScoreIndex ];
		PointsBubble bubble = go.GetComponent<PointsBubble>();
		bubble.SetScore( score, bonus, maxBonus, multiplier, pos );

		ScoreIndex++;
		if( ScoreIndex >= SCORE_COUNT  )
		{
			ScoreIndex = 0;
		}
	}

	public void CreateTokenBubble( Vector3 pos )
	{
		GameObject go = Tokens[ TokenIndex ];
		TokenBubble bubble = go.GetComponent<TokenBubble>();
		bubble.SetPosition( pos );
		
		TokenIndex++;
		if( TokenIndex >= TOKEN_COUNT  )
		{
			TokenIndex = 0;
		}
	}

	// Create the one token bubble
	public void CreatePrizeBubble( Vector3 pos, System.Action callback = null )
	{
		TokenBubble bubble = Prize.GetComponent<TokenBubble>();
		// Assigning every time means a call without a callback clears the one left by the previous
		// prize.
		bubble.Callback = callback;
		bubble.SetPosition( pos );
	}


	public void CreateEventEnergyBubble( int energy, Vector3 pos, GameObject parent )
	{
	}
}
