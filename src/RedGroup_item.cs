using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One message of the group chat: who sent it and what it says.
/// </summary>
public class RedGroup_item : MonoBehaviour
{
    public Text nameText;
    public Text contentText;

    public void Init(RedGroupModel model)
    {
        nameText.text = model.nickName;
        contentText.text = model.content;
    }
}
