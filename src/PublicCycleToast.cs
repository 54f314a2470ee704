/*
 * Shows a generic message dialog from a TxtToastModel, filling in the title, subtitle, content and
 * button text. The optional callback passed to ShowModel runs only when the action button is
 * clicked, and ExitAction hides the dialog without calling it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PublicCycleToast : MonoBehaviour
{
    public Text title;
    public Text desc;
    public Text money;
    public Text actionTitle;
    [HideInInspector]
    public TxtToastModel model;
    Action callback;

    public void ShowModel(TxtToastModel model, Action callback = null)
    {
        this.model = model;
        this.callback = callback;
        title.text = model.title;
        desc.text = model.subTitle;
        money.text = model.content;
        actionTitle.text = model.btnTxt;
    }

    public void ClickAction()
    {
        if (callback != null)
        {
            callback();
        }
        ExitAction();
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(this.gameObject);
    }
}
