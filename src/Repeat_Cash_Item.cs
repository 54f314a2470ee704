/*
 * Shows one withdrawal amount and reports it when tapped: Init fills the label and resets the
 * unselected look, CallbackAction sets the handler, and ClickAction passes the stored BalanceItem
 * to it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One withdrawal amount of the withdrawal page.
/// </summary>
public class Repeat_Cash_Item : MonoBehaviour
{
    public Text cashText;
    public Image selImage;
    public Image normalImage;
    [HideInInspector]
    public BalanceItem model;
    Action<BalanceItem> callback;

    public void Init(BalanceItem model)
    {
        this.model = model;
        cashText.text = model.cashStr + model.unit;
        selImage.gameObject.SetActive(false);
        normalImage.gameObject.SetActive(true);
    }

    public void CallbackAction(Action<BalanceItem> callback)
    {
        this.callback = callback;
    }

    public void ClickAction()
    {
        // A tap before CallbackAction has set a handler is ignored.
        if (callback != null)
        {
            callback(model);
        }
    }
}
