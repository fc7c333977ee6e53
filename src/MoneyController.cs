/*
 * A touchable bill or coin. On touch it moves above the other money through the shared
 * PayingController.lastZ counter, registers as PlaygroundController's activeBill and sets
 * isBillCaptured. It plays a random bill sound for values 5 and 10 and a coin sound otherwise, but
 * only when environmentAudioSource is silent. moveBack tweens it home to origin over 0.2 s.
 */
using UnityEngine;
using DG.Tweening;

public class MoneyController : InputBase {

    public SpriteRenderer spriteRenderer { get; private set; }
	public int value;
	public Transform origin;

	void Awake() {

        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    public override bool OnTouchDown(Vector2 point) {

        // Pre-increment, so each touched item gets a sorting order one higher than the last: 5, 6,
        // 7 from the starting value of 4.
        spriteRenderer.sortingOrder = ++PayingController.Instance.lastZ;

        PlaygroundController.Instance.activeBill = this;

		if( value == 5 || value == 10) {
			if( !GameManager.Instance.environmentAudioSource.isPlaying ) {
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, PlaygroundController.Instance.billCountAudioClips[ Random.Range( 0, PlaygroundController.Instance.billCountAudioClips.Count ) ] );
			}
		} else {
			if( !GameManager.Instance.environmentAudioSource.isPlaying ) {
				AudioController.PlayStream( GameManager.Instance.environmentAudioSource, PlaygroundController.Instance.coinDropsAudioClips[ Random.Range( 0, PlaygroundController.Instance.coinDropsAudioClips.Count ) ] );	
			}
		}


        PlaygroundController.Instance.isBillCaptured = true;

		return true;
	}
	
    public void moveBack() {
        transform.DOMove(origin.position, 0.2f);
    }
}
