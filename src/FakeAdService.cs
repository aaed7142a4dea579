/*
 * Test ad provider that always reports an ad as ready and shows a wait dialog instead of a real
 * ad, changing placeholder texts for about twelve seconds before finishing it. Finishing or
 * cancelling the dialog calls hide, which unsubscribes, stops the coroutine and signals the close.
 */
using System.Collections;
using UnityEngine;

public class FakeAdService : AdProvider
{
	private ValvorioDialogWait waitDialog;
	private Coroutine ongoingAd;
	private string[] nonsenseAdTexts;
	private float totalTimeRemaining;
	private float textChangeTimeStep;
	private float timeRemainUntilTextChange;

	protected override void initialize()
	{
		serviceName = "ValvorioTestAd";
	}

	public override bool hasAdPreloaded()
	{
		return true;
	}

	protected override void show()
	{
		// A second show restarts the animation instead of running two at once.
		if( ongoingAd != null )
		{
			StopCoroutine( ongoingAd );
			ongoingAd = null;
		}

		waitDialog = new ValvorioDialogWait();
		waitDialog.finishedEvent += hide;
		waitDialog.cancelledEvent += hide;
		waitDialog.show( "THIS IS AN ADVERT","Pretend you're watching a video for a few seconds..." );

		ongoingAd = StartCoroutine( adAnimation() );
	}

	private void hide()
	{
		if( waitDialog != null )
		{
			waitDialog.finishedEvent -= hide;
			waitDialog.cancelledEvent -= hide;
			waitDialog = null;
		}

		if( ongoingAd != null )
		{
			StopCoroutine( ongoingAd );
			ongoingAd = null;
		}

		signalClose();
	}

	private IEnumerator adAnimation()
	{
		if( nonsenseAdTexts == null )
		{
			nonsenseAdTexts = new[] 
			{	"Pretend you're watching a video for a few seconds...",
				"Buy our latest product...",
				"... tons of fun!..",
				"... with megalomanic power-burst-ups!",
				"... and invite your friends to build galaxies of ultrawarfare!",
				"Imagine this ad has hard-hitting content."
			};
		}

		// Twelve seconds in three-second steps gives about four message changes.
		totalTimeRemaining = 12f;
		textChangeTimeStep = 3f;
		timeRemainUntilTextChange = textChangeTimeStep;

		while( totalTimeRemaining > 0 )
		{
			totalTimeRemaining -= Time.unscaledDeltaTime;
			timeRemainUntilTextChange -= Time.unscaledDeltaTime;
			// Uses unscaled time, so the countdown keeps running when timeScale is zero.
			if( timeRemainUntilTextChange < 0 )
			{
				timeRemainUntilTextChange = textChangeTimeStep;
				waitDialog.setMessage( nonsenseAdTexts[ Random.Range( 0, nonsenseAdTexts.Length ) ] );
			}
			yield return null;
		}
		if( waitDialog != null )
		{ waitDialog.finish(); }
	}
}
