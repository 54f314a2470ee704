/*
 * Shows one day tab of the seven-day tasks and reports the tapped day: Init sets the label, status
 * and normal background, SelectedButton swaps to the selected sprite, and ClickAction hands the
 * stored model to the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day tab of the seven-day tasks.
/// </summary>
public class SevenTitle_Item : MonoBehaviour
{
    public Text dayText;
    public Text statusText;
    public Image bgImage;
    SevenTitleModel model;
    Action<SevenTitleModel> callback;

    public void Init(SevenTitleModel model)
    {
        this.model = model;
        dayText.text = "第" + model.day + "天";
        // receive outranks status, so a claimed day reads 已领取 even when its status is 1.
        if (model.receive == 1)
            statusText.text = "已领取";
        else if (model.status == 1)
            statusText.text = "已完成";
        else
            statusText.text = "未完成";
        bgImage.sprite = Resources.Load<Sprite>("Images/Popup/seven_day_normal");
    }

    public void ClickCallBack(Action<SevenTitleModel> callback)
    {
        this.callback = callback;
    }

    public void SelectedButton()
    {
        bgImage.sprite = Resources.Load<Sprite>("Images/Popup/seven_day_selected");
    }

    public void ClickAction()
    {
        if (callback != null)
        {
            callback(model);
        }
    }
}
