/*
 * Shows a reward multiplier dialog in which an arrow sweeps back and forth over five marker
 * points, and the multiplier text changes as it reaches each one. The play button passes the
 * multiplier in effect at that moment to the callback with code 1 and resets GameRoot's
 * redLevelIdx. Giving up passes code 2 with 0 and increments redLevelIdx. ShowModel sets the
 * reward amount, and the give-up text appears only after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LevelRedToast : MonoBehaviour
{
    public Image bg;
    public GameObject RateArrow;
    public Text RateText;
    public Text moneyText;
    public List<Transform> points = new List<Transform>();
    Sequence sequence;
    public Text loss;
    /// <summary>
    /// This is the multiplier passed on play; it starts at 2, so a press before the arrow reaches
    /// its first point still passes 2.
    /// </summary>
    int mul = 2;
    void Start()
    {
        LSReportManager.Instance().Report("home_withdrawal_pop_show");
        StartCoroutine(setupAnim());
        StartCoroutine(ShowCloseAction());
    }

    IEnumerator ShowCloseAction()
    {
        loss.gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        loss.gameObject.SetActive(true);
    }

    public void ShowModel(AnswerModel answerModel)
    {
        moneyText.text = "+" + answerModel.rewardStr + "元";
    }

    IEnumerator setupAnim()
    {
        // There is a half-second pause before the sweep starts; points must hold at least five
        // transforms, indices 0 to 4.
        yield return new WaitForSeconds(0.5f);
        float duringTime = 0.4f;

        RateArrow.transform.position = points[0].position;
        sequence = DOTween.Sequence();
        // One loop is eight 0.4 s legs, 3.2 s in all: out through points 1 to 4 setting 3, 4, 5,
        // 5, then back to point 0 setting 4, 3, 2, 2. Each value is set when the arrow arrives at
        // a point, not while it moves.
        sequence.Append(RateArrow.transform.DOMove(points[1].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(3);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[2].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(4);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[3].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(5);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[4].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(5);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[3].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(4);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[2].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(3);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[1].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(2);
        }));

        sequence.Append(RateArrow.transform.DOMove(points[0].position, duringTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            SetRate(2);
        }));

        sequence.SetLoops(-1);
    }

    void SetRate(int rate)
    {
        mul = rate;
        string text = "<color=#F7C700>" + rate + "倍</color>";
        // Values outside 2 to 5 keep the default text, which uses the same color as 2.
        switch (rate)
        {
            case 2:
                text = "<color=#F7C700>" + rate + "倍</color>";
                break;
            case 3:
                text = "<color=#1FAFEA>" + rate + "倍</color>";
                break;
            case 4:
                text = "<color=#F3660D>" + rate + "倍</color>";
                break;
            case 5:
                text = "<color=#21E1A6>" + rate + "倍</color>";
                break;
        }
        RateText.text = "红包翻 " + text + " 领取";
    }

    Action<int, int> callback;
    /// <summary>
    /// ExitAction sets this flag, so a second press during the one-second fly-out cannot run the
    /// callback or change redLevelIdx again.
    /// </summary>
    bool isExiting = false;
    public void CallBack(Action<int, int> callback)
    {
        this.callback = callback;
    }

    public void PlayBtnAction()
    {
        if (isExiting) return;
        GameRoot.Ins.redLevelIdx = 0;
        LSReportManager.Instance().Report("pass_withdrawal_pop_double_click");
        if (callback != null)
        {
            callback(1, mul);
        }
        ExitAction(1);
    }

    public void GiveupAction()
    {
        if (isExiting) return;
        GameRoot.Ins.redLevelIdx ++;
        LSReportManager.Instance().Report("pass_withdrawal_pop_single_click");
        if (callback != null)
        {
            callback(2, 0);
        }
        ExitAction(2);
    }

    public void ExitAction(int type)
    {
        isExiting = true;
        // Only giving up while the floating bubble is active animates the exit: the dialog shrinks
        // to zero and moves to the bubble over one second, its background turns transparent at
        // once, and it is hidden when the move completes. In every other case it hides
        // immediately.
        if (ExtraCanvas.Ins.FloatBubble.activeInHierarchy && type == 2)
        {
            this.transform.DOScale(new Vector3(0, 0, 0), 1f);
            bg.DOFade(0, 0);
            this.transform.DOMove(ExtraCanvas.Ins.FloatBubble.transform.position, 1f).OnComplete(() =>
            {
                GameRoot.Ins.Hide(gameObject);
            });
        }
        else
        {
            GameRoot.Ins.Hide(gameObject);
        }
    }
}
