using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short notice: ShowTips shows the text and hides it again after two seconds.
/// </summary>
public class TipsWindow : MonoBehaviour
{
    public Text tipsText;
    private float remainTime = 0;

    void Start()
    {
        if (remainTime <= 0)
        {
            tipsText.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (remainTime > 0)
        {
            remainTime -= Time.deltaTime;
            if (remainTime <= 0)
            {
                tipsText.gameObject.SetActive(false);
            }
        }
    }

    public void ShowTips(string str)
    {
        tipsText.text = str;
        tipsText.gameObject.SetActive(true);
        remainTime = 2;
    }
}
