/*
 * A timed powerup that stops time. On start it turns gravity off, sets StopTime, freezes all
 * enemies, plays the frost particles and shows a countdown bar sized to the duration. In the last
 * seconds each frame fades the screen corners, and the thaw sound plays once. On end it restores
 * gravity, time and enemies and hides the effects. The duration is 7 seconds, plus a bonus read
 * from the current character's powerValue when its powerType is "freeze".
 */
using UnityEngine;

public sealed class FreezeTime : PowerupDef 
{
	/// <summary>
	/// Set only by a start, so ending a freeze that never began leaves game state alone.
	/// PowerUpManager.Clean does this at startup.
	/// </summary>
	private bool bIsActive = false;

	private string _startSound;
	private string _endSound;
	// Duration in regular seconds (unaffected by time scaling, thus depends on realtime)
	private float _cooldownDuration = 3f; // Seconds
	/// <summary>
	/// Lets the thaw sound and smoke stop fire once per use; OnPowerUpStart clears it.
	/// </summary>
	private bool _thawing = false;
    private const float _baseDuration = 7f;
    //粒子结冰效果
    private ParticleSystem ptFrozenSmoke;
	
	//
	// Public member methods
	//
	public FreezeTime()
	{	
		_duration = _baseDuration;
	
		PowerUpType = TileId.StopTime;
		
		_startSound = "DE_Default/SFX/BDAud_Freeze";
		_endSound = "DE_Default/SFX/BDAud_Thaw";
	}

	//
	// Protected member methods	
	//
	protected override void OnPowerUpStart() 
	{
		bIsActive = true;
		//粒子结冰开始效果 begin
		ptFrozenSmoke =  GameObject.Find("ptFrozenSmoke").GetComponent<ParticleSystem>();
		//先停后放，防止因上次效果未消失而引起的特效不产生
		ptFrozenSmoke.Stop();
		ptFrozenSmoke.Play();
		//粒子结冰开始效果 end
        // 判断是否使用了结冰的卡片时间延长
        Character.CharacterInfo info = CharacterManager.GetInstance().CurCharacterInfo;
        if(info.powerType == "freeze")
        {
            // The invariant culture makes a value like "2.5" parse the same on any device locale.
            // With powerValue "3" the freeze lasts 10 seconds.
            float val = float.Parse(info.powerValue, System.Globalization.CultureInfo.InvariantCulture);
            _duration = _baseDuration + val;
        }
        else
        {
            _duration = _baseDuration;
        }

        
		GameController.GetInstance().ApplyGravity = false;
		GameController.GetInstance().PlayerCharacter.FreezeTriggerVFX.GetComponent<ParticleSystem>().Stop();
		GameController.GetInstance().PlayerCharacter.FreezeTriggerVFX.GetComponent<ParticleSystem>().Play();
		//显示倒记时条
		GameController.GetInstance().PlayerCharacter.ptFreezeCountdown.gameObject.SetActive(true);
		GameController.GetInstance().PlayerCharacter.ptFreezeCountdown.Stop();
		// The bar's particle lifetime equals the duration, so the bar empties as the freeze ends.
		GameController.GetInstance().PlayerCharacter.ptFreezeCountdown.startLifetime = _duration;
		GameController.GetInstance().PlayerCharacter.ptFreezeCountdown.Play();
		
		GameController.GetInstance().StopTime = true;
		GameController.GetInstance().FreezeAllEnemies();
		GameController.GetInstance().mainCamera.SetDarkenedCornersColor(Color.white);
		
		SoundManager.PlaySfx(_startSound);
		
		_thawing = false;
	}

	protected override void OnPowerUpUpdate() 
	{
		Color darkness = Color.black;
		// True in the final _cooldownDuration window; for a 7 second freeze, that starts 4 seconds
		// in.
		if(Time.time > TimeFirstRun + _duration - _cooldownDuration)
		{
			float cooldownPassed = (TimeFirstRun + duration - Time.time);
			
			// cooldownPassed is the time left, and Lerp clamps it to 1. So the corners stay white
			// until 1 second remains, then fade to black.
			darkness = Color.Lerp(Color.black, Color.white, cooldownPassed);
			GameController.GetInstance().mainCamera.SetDarkenedCornersColor(darkness);
			if(!_thawing && Time.time > TimeFirstRun + _duration - 1f)
			{
				_thawing = true;
				//应该在这里关闭本次特效==时间结束之后====不然的话该特效一直存在====
				SoundManager.PlaySfx(_endSound);
				//粒子结冰关闭特效 begin
				if(null != ptFrozenSmoke){
					ptFrozenSmoke.Stop();
				}
				//粒子结冰关闭特效 end
			}

		}
		else
		{
            GameController.GetInstance().mainCamera.SetDarkenedCornersColor(Color.white);
		}
	}

	protected override void OnPowerUpEnd() 
    {
        // bIsActive keeps a never-started or already-ended freeze from undoing gravity, time or
        // enemy state.
        if(null != GameController.GetInstance() && bIsActive)
        {
            GameController.GetInstance().ApplyGravity = true;
            GameController.GetInstance().StopTime = false;

            TilePlayer player = GameController.GetInstance().PlayerCharacter;
            if(null != player)
            {
                player.FreezeTriggerVFX.GetComponent<ParticleSystem>().Stop();
                //隐藏倒记时条
                player.ptFreezeCountdown.Stop();
                player.ptFreezeCountdown.gameObject.SetActive(false);
                GameController.GetInstance().UnfreezeAllEnemies();
            }

            if(null != GameController.GetInstance().mainCamera)
            {
                GameController.GetInstance().mainCamera.SetDarkenedCornersColor(Color.black);
            }
        }

		bIsActive = false;
	}
}
