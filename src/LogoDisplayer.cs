/*
 * Slides a logo in from the left after a post-game round, when FillUnfillSprite raises
 * fullHiddenEvent on the way to the pre-game state. initialize builds the position tween,
 * subscribes to post-game entry and the full-hide event, and then deactivates the object. Entering
 * post-game arms a flag, and the next qualifying full hide uses it up.
 */
using UnityEngine;

public class LogoDisplayer : MonoBehaviour
{
	public const float TWEEN_DURATION = 0.3f;

	[SerializeField]private UI2DSprite logo;

	private TweenPosition slideIn;
	private TweenAlpha fadeIn;
	private bool isAllowedToTween = false;

	public void initialize()
	{
		Transform trans = transform;
		Vector3 destination = trans.localPosition;
		// The start x is minus the logo width, so the slide begins one logo-width to the left; for
		// example, a 200-wide logo starts at x -200.
		Vector3 source = new Vector3(-logo.width, trans.localPosition.y, 0);

		// Begin with zero duration only creates the tweener, and duration, from and to are then
		// set so that each later replay uses them.
		slideIn = TweenPosition.Begin(logo.gameObject, 0, destination);
		slideIn.duration = TWEEN_DURATION;
		slideIn.from = source;
		slideIn.to = destination;
		GameState.postGameState.enterStateEvent -= this.onEnterPostGame;
		GameState.postGameState.enterStateEvent += this.onEnterPostGame;
		FillUnfillSprite.fullHiddenEvent -= this.onFullHidden;
		FillUnfillSprite.fullHiddenEvent += this.onFullHidden;
		gameObject.SetActive(false);
	}

	private void tween()
	{
		gameObject.SetActive(true);
		slideIn.ResetToBeginning();
		slideIn.PlayForward();
	}

	private void OnDestroy()
	{
		GameState.postGameState.enterStateEvent -= this.onEnterPostGame;
		FillUnfillSprite.fullHiddenEvent -= this.onFullHidden;
	}
	
	private void onEnterPostGame() 
	{
		isAllowedToTween = true;
	}

	private void onFullHidden()
	{
		// Slides in only once armed, and only when the full hide leads to the pre-game menu. The
		// flag is then cleared.
		if(isAllowedToTween && ValvorioGame.Instance.nextState.id == GameState.preGameState.id)
		{
			tween();
			isAllowedToTween = false;
		} 
	}
}
