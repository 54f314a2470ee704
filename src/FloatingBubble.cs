/*
 * Keeps the title badge in step with GameRoot.Ins.redLevelIdx: the badge is shown only while the
 * index is above zero and shows that index as text. It is set in Start and then refreshed about
 * once a second from Update, not every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingBubble : MonoBehaviour
{
    private float perRadian = .02f;//每次增加的弧度

    private float radius = .8f;//半径

    private float radian; //弧度

    private Vector3 oldPos;

    public GameObject titleObject;
    public Text title;

    double timer;

	void Start ()
    {
        if (GameRoot.Ins.redLevelIdx > 0)
        {
            titleObject.SetActive(true);
        }
        else
        {
            titleObject.SetActive(false);
        }

        title.text = GameRoot.Ins.redLevelIdx.ToString();
    }

    void Update()
    {
        timer+=Time.deltaTime;

        if (timer >= 1)
        {
            if (GameRoot.Ins.redLevelIdx > 0)
            {
                titleObject.SetActive(true);
            }
            else
            {
                titleObject.SetActive(false);
            }

            title.text = GameRoot.Ins.redLevelIdx.ToString();
            // Reset to zero rather than reduced by one, so a long frame's extra time is dropped.
            timer = 0;
        }
    }
}
