using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One task of a seven-day tab.
/// </summary>
public class SevenCash_Item : MonoBehaviour
{
    public Text titleText;
    public Text progressText;
    public Text actionText;
    SevenItemModel model;
    Action<SevenItemModel> callback;

    /// <summary>
    /// A task with sub-goals counts them in processNum against half of targetNum.
    /// </summary>
    public void Init(SevenItemModel model)
    {
        this.model = model;
        titleText.text = model.title;
        if (model.processNum > 0)
            progressText.text = model.processNum + "/" + (model.targetNum / 2);
        else
            progressText.text = model.completedNum + "/" + model.targetNum;
        actionText.text = model.status == 1 ? "已完成" : "去完成";
    }

    public void ClickCallBack(Action<SevenItemModel> callback)
    {
        this.callback = callback;
    }

    public void ClickAction()
    {
        if (callback != null)
        {
            callback(model);
        }
    }
}
