/*
 * Shows a level-up dialog with a withdrawal progress bar and labels for the current and next
 * level, filled in by ShowModel from a VideoResultModel, while its button pulses. Pressing the
 * button runs the stored callback, and then ExitAction removes the banner ad and hides the dialog
 * through GameRoot. Closing the dialog any other way skips the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class GodAgainToast : MonoBehaviour
{
    public Text titleTxt;
    public Text contentTxt;
    public Button imgBtn;
    public Image progressImg;
    public Text progressTxt;
    public Text currentLevel;
    public Text nextLevel;
    public Action callBack;

    void Start()
    {
        // The pulse snaps to 0.9 scale, grows to 1.1 over 0.8 s and shrinks back over 0.8 s,
        // repeating forever (-1 loops), so one cycle takes 1.6 s.
        var seq = DOTween.Sequence();
        seq.Append(imgBtn.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0));
        seq.Append(imgBtn.gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.8f));
        seq.Append(imgBtn.gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.8f));
        seq.SetLoops(-1);

        LSReportManager.Instance().Report("songgod_continue_pop_video");
    }

    public void ShowModel(VideoResultModel model, Action callback)
    {
        this.callBack = callback;
        // The percentage is truncated, not rounded: a totalProcess of 0.456 shows 45%, while the
        // fill amount gets the full 0.456.
        progressTxt.text = "提现进度：" + (int)(model.totalProcess * 100) + "%";
        progressImg.fillAmount = (float)model.totalProcess;
        contentTxt.text = model.msg;
        currentLevel.text = model.caishenLevel + "级";
        nextLevel.text = model.caishenNextLevel + "级";

        LSReportManager.Instance().Report("moneygod_continue_pop_show");
    }

    public void ImgBtnAction()
    {
        LSReportManager.Instance().Report("songgod_continue_promote_button_click");
        if (callBack != null)
        {
            callBack();
        }
        ExitAction();
    }

    public void ExitAction()
    {
        LSBannerAd.Instance.removeBannerAd();
        GameRoot.Ins.Hide(gameObject);
    }
}
