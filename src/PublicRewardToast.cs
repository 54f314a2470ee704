using UnityEngine;
using UnityEngine.UI;

public class PublicRewardToast : MonoBehaviour
{
    public GameObject musicIcon;
    public GameObject redIcon;
    public Text title;
    public Text subTitle;

    /// <summary>
    /// type picks the icon: 1 energy (music note), 2 cash (red packet), 0 both.
    /// </summary>
    public void ShowModel(TxtToastModel model, int type)
    {
        title.text = model.title;
        subTitle.text = model.subTitle;
        musicIcon.SetActive(type != 2);
        redIcon.SetActive(type != 1);
    }

    public void ExitAction()
    {
        GameRoot.Ins.Hide(gameObject);
    }
}
