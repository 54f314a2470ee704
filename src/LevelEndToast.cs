/*
 * Runs a revive dialog that counts down from 5 on screen and keeps its exit button hidden for the
 * first 3 seconds. It reports the player's choice through the registered callback before
 * destroying itself: 1 for watching the video, 2 for giving up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class LevelEndToast : MonoBehaviour
{
    public Text number;
    public GameObject exitBtn;
    private int second = 5;
    double timer;

    void Start()
    {
        number.text = second.ToString();
        StartCoroutine(ShowCloseAction());

        LSReportManager.Instance().Report("revive_pop_show");
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Each full second of accumulated frame time lowers the count by one until it reaches 0.
        // Resetting timer to 0 throws away any overshoot, so a step can last slightly longer than
        // a second.
        if (timer >= 1 && second > 0)
        {
            second--;
            number.text = second.ToString();
            timer = 0;
        }
    }

    IEnumerator ShowCloseAction()
    {
        exitBtn.SetActive(false);
        yield return new WaitForSeconds(3);
        exitBtn.SetActive(true);
    }


    Action<int> callback;
    public void CallBack(Action<int> callback)
    {
        this.callback = callback;
    }

    public void PlayVideoAction()
    {
        LSReportManager.Instance().Report("revive_pop_revive_click");
        if (callback != null)
        {
            callback(1);
        }
        ExitAction();
    }

    public void GiveupAction()
    {
        LSReportManager.Instance().Report("revive_pop_abandon_click");
        if (callback != null)
        {
            callback(2);
        }
        ExitAction();
    }

    public void ExitAction()
    {
        Destroy(this.gameObject);
    }
}
