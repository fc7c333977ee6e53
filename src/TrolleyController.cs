using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The trolley takes goods into its free places; a tap opens its panel, where a tapped good is
/// thrown back to its shelf.
/// </summary>
public class TrolleyController : InputBase
{
    public static TrolleyController Instance;
    public List<Transform> placeholders;
    public List<GoodController> goodsInTrolley = new List<GoodController>();
    public bool isUiOpened { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void init()
    {
        release();
        GetComponent<Collider2D>().enabled = true;
    }

    public void release()
    {
        goodsInTrolley.Clear();
        isUiOpened = false;
    }

    public override bool OnTouchDown(Vector2 point)
    {
        toggleUI();
        return true;
    }

    /// <summary>
    /// While the panel is open the shop stops and only the goods in the trolley take taps.
    /// </summary>
    public void toggleUI()
    {
        PlaygroundController playground = PlaygroundController.Instance;
        isUiOpened = !isUiOpened;
        playground.setGameState(isUiOpened ? PlaygroundController.GameStates.PlayingOpenUi : PlaygroundController.GameStates.Playing);
        playground.trolleyUIBackground.transform.DOScale(isUiOpened ? Vector3.one : Vector3.zero, 0.2f);
        GetComponent<Collider2D>().enabled = !isUiOpened;
        defrost();
    }

    public void freeze()
    {
        foreach (GoodController good in goodsInTrolley)
        {
            good.GetComponent<Collider2D>().enabled = false;
        }
    }

    public void defrost()
    {
        foreach (GoodController good in goodsInTrolley)
        {
            good.GetComponent<Collider2D>().enabled = isUiOpened;
        }
    }

    /// <summary>
    /// A full trolley follows TrolleyControl: PopOutFirst sends the first good back, PutBack the
    /// new one.
    /// </summary>
    public void takeGood(GoodController good)
    {
        PlaygroundController playground = PlaygroundController.Instance;
        if (goodsInTrolley.Count == placeholders.Count)
        {
            if (playground.TrolleyControl == PlaygroundController.fullTrolleyAction.PutBack)
            {
                good.moveBackOnShelve(good);
                return;
            }
            throwAway(goodsInTrolley[0]);
        }
        good.transform.parent = placeholders.Find(place => !goodsInTrolley.Exists(inside => inside.transform.parent == place));
        good.transform.localPosition = Vector3.zero;
        good.GetComponent<Collider2D>().enabled = isUiOpened;
        goodsInTrolley.Add(good);
        AudioController.PlayStream(GameManager.Instance.environmentAudioSource, playground.trolleeyHitAudioClip);
        AudioController.PlayStream(GameManager.Instance.speachWellDone, LanguageAudio.Instance.GetSoundByName(good.name));
        if (playground.taskContainsItem(good))
        {
            playground.taskGoodsInTrolleyCount++;
            showDash(good);
            playground.checkIfTaskComplete();
        }
    }

    public void throwAway(GoodController good)
    {
        PlaygroundController playground = PlaygroundController.Instance;
        goodsInTrolley.Remove(good);
        AudioController.PlayStream(GameManager.Instance.environmentAudioSource, playground.throwAwayAudioClip);
        good.moveBackOnShelve(good);
        if (playground.taskContainsItem(good))
        {
            playground.taskGoodsInTrolleyCount--;
            showDash(good);
            playground.checkIfTaskComplete();
        }
    }

    /// <summary>
    /// A list item's dash shows while a good of that name is in the trolley.
    /// </summary>
    private void showDash(GoodController good)
    {
        int index = PlaygroundController.Instance.taskGoodsList.FindIndex(task => task.name == good.name);
        bool inside = goodsInTrolley.Exists(other => other.name == good.name);
        PlaygroundController.Instance.taskDashesList[index].transform.localScale = inside ? Vector3.one : Vector3.zero;
    }
}
