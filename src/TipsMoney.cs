/*
 * Plays a burst of flying icons. Each Show method plays the fly sound or not, then starts ten
 * coroutines that each instantiate a prefab under this object and tween it toward redTrans or
 * musicTrans over 1 s with DOTween. Every clone is destroyed after 0.8 s, before the tween
 * finishes. Instance is assigned in Start, so it is null before that runs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TipsMoney : MonoBehaviour
{
    public static TipsMoney Instance;

    public Transform redTrans;
    public Transform musicTrans;

    void Start()
    {
        Instance = this;
    }

    public void ShowCashProgress(string progress = null){
        GameRoot.Ins.PlayFlyRedBG();
      for (int i = 0; i < 10; i++) {
            StartCoroutine (ShowCashAnimation(i));
        }
    }

    IEnumerator ShowCashAnimation(int idx) {
        // For idx 0 to 9 the delays run from 0 to 0.9 s, so the whole burst lasts about 1.7 s (0.9
        // plus 0.8).
        yield return new WaitForSeconds (0.1f * idx);
        GameObject moneyPrefab = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Other/Money"), transform);
        // Moves the clone to the first sibling slot, so it draws behind the other children of this
        // object.
        moneyPrefab.transform.SetAsFirstSibling ();
        moneyPrefab.transform.DOMove(redTrans.position, 1f).OnComplete(()=>{

        });
        Destroy(moneyPrefab,0.8f);
    }

    public void ShowMusicProgress(string progress = null){
      for (int i = 0; i < 10; i++) {
            StartCoroutine (ShowMusicAnimation(i));
        }
    }

    IEnumerator ShowMusicAnimation(int idx) {
        yield return new WaitForSeconds (0.1f * idx);
        GameObject musicPrefab = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Other/Music"), transform);
        musicPrefab.transform.SetAsFirstSibling ();
        musicPrefab.transform.DOMove(musicTrans.position, 1f).OnComplete(()=>{

        });
        Destroy(musicPrefab,0.8f);
    }
}
