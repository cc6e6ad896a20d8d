/*
 * Animates the top bar's buttons to draw attention. Start turns on the rotation and scale tweens
 * of the chest and hero buttons when tokens or a new character are available. It also handles the
 * spin button from a time stored as a string under "SPI" in PlayerPrefs plus the spin interval in
 * hours. That button animates once the time has passed, shows a shrinking progress bar before
 * then, and is hidden while dynamite isn't available. Update counts down while the bar is shown
 * and calls Start again once the time is reached.
 */
using UnityEngine;
using System;

public sealed class TopBarManager : MonoBehaviour
{
	public GameObject goHeroButton, goSpinButton, goChestButton, goStoreButton;
	public Transform trSpinTimerProgress; 
	public UILabel lbSpinTimer;
	
	private float fSpinInterval;
	private DateTime oldDate;
	
	private void Start()
	{
		fSpinInterval = scVars.spin_interval;
		if( null != goChestButton )
			if( GachaManager.GetInstance().TotalTokens() > 0 )
		{
			goChestButton.GetComponent<TweenRotation>().enabled = true;
			goChestButton.gameObject.GetComponent<TweenScale>().enabled = true;
		}
		
		if( null != goHeroButton )
			if( CharacterManager.GetInstance().NewCharacterAvailable )
		{
			goHeroButton.GetComponent<TweenRotation>().enabled = true;
			goHeroButton.gameObject.GetComponent<TweenScale>().enabled = true;
		}
		
		if( null != goSpinButton ) 
		{
			var _pwmd = GameController.GetInstance().GetPowerUpManager();
			if( _pwmd.IsAvailable( TileId.Dynamite ) ) 
			{
				if( PlayerPrefs.HasKey( "SPI" ) ) 
				{
					Int64 _istTime = Convert.ToInt64( PlayerPrefs.GetString( "SPI" ) );
					oldDate = DateTime.FromBinary( _istTime );
					oldDate = oldDate.AddHours( fSpinInterval );
				
					if( DateTime.Now > oldDate )
					{
						goSpinButton.GetComponent<TweenRotation>().enabled = true;
						goSpinButton.GetComponent<TweenScale>().enabled = true;
						trSpinTimerProgress.parent.gameObject.SetActive( false );
					}
					else
					{
						// Fraction of the interval still left. With a 4-hour interval and 1 hour
						// to go, Now - oldDate is -3600 s, giving 3600 / 14400 = 0.25 as the bar's
						// x-scale.
						float _delta = -(float)( DateTime.Now - oldDate).TotalSeconds / ( fSpinInterval * 60f * 60f );
						trSpinTimerProgress.localScale = new Vector3( _delta, 1f, 1f );
					}
				}
				else 
				{
					goSpinButton.GetComponent<TweenRotation>().enabled = true;
					goSpinButton.GetComponent<TweenScale>().enabled = true;
					trSpinTimerProgress.parent.gameObject.SetActive( false );
				}
			}
			else goSpinButton.SetActive( false );
		}
	}
	void Update()
	{
		if( trSpinTimerProgress.gameObject.activeInHierarchy )
		{
			TimeSpan _ts = DateTime.Now - oldDate;
			if( 0.0 < _ts.TotalSeconds )
				Start();
			
			// The span is negative before the deadline, so negating each part prints the time
			// left: -1:-02:-03 shows as 01:02:03.
			lbSpinTimer.text = string.Format( "{0:D2}:{1:D2}:{2:D2}", -_ts.Hours, -_ts.Minutes, -_ts.Seconds );
			float _delta = -(float)( DateTime.Now - oldDate).TotalSeconds / (fSpinInterval * 60f * 60f);
			trSpinTimerProgress.localScale = new Vector3( _delta, 1f, 1f );
		}
	}
}
