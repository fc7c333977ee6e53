using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shelf; its goods sit three levels below its root, in placeholders tagged "placeholder".
/// </summary>
public class ShelveController : MonoBehaviour
{
    public List<GoodController> goodsOnShelve;
    /// <summary>
    /// Single-item sprites, by name, for the heap goods.
    /// </summary>
    public List<Sprite> goodsSpritesList;

    public void locateGoods()
    {
        foreach (GoodController good in goodsOnShelve)
        {
            good.parentShelve = this;
            good.init();
            PlaygroundController.Instance.allGoodsList.Add(good);
        }
    }
}
