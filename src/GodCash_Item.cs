using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tier row of the money god list.
/// </summary>
public class GodCash_Item : MonoBehaviour
{
    public Text levelText;
    public Text cashText;
    public Text descText;

    public void Init(GodCashItemModel model)
    {
        levelText.text = model.level + "级";
        cashText.text = model.cashStr + "元";
        descText.text = model.desc;
    }
}
