/*
 * A timed powerup that turns on double score in GameController for its duration. It plays a
 * sparkle effect, a sound and a countdown bar. The duration is 5 seconds, plus the current
 * character's powerValue when its powerType is "score2x", parsed with the invariant culture; "2"
 * gives 7 seconds. Ending hides the effects and calls Score2x(false), but only after a start.
 */
using UnityEngine;

public sealed class Score2x : PowerupDef 
{
    private const float _baseDuration = 5f;
    /// <summary>
    /// Keeps the end hook idle when PowerUpManager.Clean ends a powerup that never started.
    /// </summary>
    private bool bIsActive = false;
	private string _startSound = "DE_Default/SFX/DE_Multi_Twinkle";
	//
	// Public member methods
	//
	public Score2x()
	{	
		_duration = _baseDuration;
	
		PowerUpType = TileId.Score2x;
	}

	//
	// Protected member methods
	//
	protected override void OnPowerUpStart()
	{
		bIsActive = true;
        // 判断是否使用了积分的卡片时间延长
        Character.CharacterInfo info = CharacterManager.GetInstance().CurCharacterInfo;
        if (info.powerType == "score2x")
        {
            float val = float.Parse(info.powerValue, System.Globalization.CultureInfo.InvariantCulture);
            _duration = _baseDuration + val;
        }
        else
        {
            _duration = _baseDuration;
        }
       		GameController.GetInstance().Score2x(true,_duration);
		GameController.GetInstance().PlayerCharacter.Score2xVFX.GetComponent<ParticleSystem>().Stop();
		GameController.GetInstance().PlayerCharacter.Score2xVFX.GetComponent<ParticleSystem>().Play();
		
		//显示倒记时条
		GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.gameObject.SetActive(true);
		GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.Stop();
		// The bar's lifetime equals the duration, so it empties as the double score ends.
		GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.startLifetime = _duration;
		GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.Play();
		SoundManager.PlaySfx(_startSound);
    }
    
    protected override void OnPowerUpEnd() 
    {
		if(bIsActive)
		{
			TilePlayer player = GameController.GetInstance().PlayerCharacter;
			if(null != player)
			{
			    GameController.GetInstance().PlayerCharacter.Score2xVFX.GetComponent<ParticleSystem>().Stop();

                GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.Stop();
                GameController.GetInstance().PlayerCharacter.ptScore2xCountdown.gameObject.SetActive(false);

                if(GameController.GetInstance() != null)
                {
                    GameController.GetInstance().Score2x(false, _duration);
                }
            }
		}

        bIsActive = false;
	}
}
