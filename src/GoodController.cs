using DG.Tweening;
using UnityEngine;

/// <summary>
/// A good on a shelf. A tap, or George, flies it into the trolley; it can fly back to its shelf.
/// </summary>
public class GoodController : InputBase
{
    public SpriteRenderer spriteRenderer { get; private set; }
    /// <summary>
    /// A heap is drawn on the shelf as a pile; the list shows it with a single-item sprite.
    /// </summary>
    public bool isHeap;
    public ShelveController parentShelve;
    public Transform originPlaceHolder;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void init()
    {
        originPlaceHolder = transform.parent;
    }

    /// <summary>
    /// A good in the trolley is tappable only while the trolley's panel is open, and goes back.
    /// </summary>
    public override bool OnTouchDown(Vector2 point)
    {
        if (TrolleyController.Instance.goodsInTrolley.Contains(this))
        {
            TrolleyController.Instance.throwAway(this);
        }
        else
        {
            touchAction();
        }
        return true;
    }

    /// <summary>
    /// Sends the good off its shelf into the trolley; in flight it is in animatedObjects, under the
    /// players' group.
    /// </summary>
    public void touchAction()
    {
        if (TrolleyController.Instance.goodsInTrolley.Contains(this) || PlaygroundController.Instance.animatedObjects.Contains(this))
        {
            return;
        }
        GetComponent<Collider2D>().enabled = false;
        transform.parent = PlaygroundController.Instance.playersGroup.transform;
        PlaygroundController.Instance.animatedObjects.Add(this);
        transform.DOMove(TrolleyController.Instance.transform.position, 0.6f).SetEase(Ease.InBack).OnComplete(() =>
        {
            PlaygroundController.Instance.animatedObjects.Remove(this);
            TrolleyController.Instance.takeGood(this);
        });
    }

    public void moveBackOnShelve(GoodController good)
    {
        good.transform.DOKill();
        good.GetComponent<Collider2D>().enabled = false;
        good.transform.parent = good.originPlaceHolder;
        good.transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
        {
            PlaygroundController.Instance.animatedObjects.Remove(good);
            good.GetComponent<Collider2D>().enabled = PlaygroundController.Instance.gameState != PlaygroundController.GameStates.Paused;
        });
    }
}
