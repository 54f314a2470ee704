/*
 * Slides this object's local position to the origin over 20 seconds at a constant speed, repeating
 * endlessly; the main canvas size is read and logged at start.
 */
using DG.Tweening;
using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
    Vector2 size;
    Vector2 origin;
    // Start is called before the first frame update
    void Start()
    {
        size = GameRoot.Ins.mainCanvas.transform.GetComponent<RectTransform>().sizeDelta;
        origin = transform.localPosition;
        Debug.Log(size.x);
        Debug.Log(size.y);
        transform.DOLocalMove(new Vector3(0f,0f,0f), 20f).SetEase(Ease.Linear).SetLoops(-1).OnComplete(()=>{
			transform.DOLocalMove(new Vector3(0f, -size.y, 0f), 0f);
        });
    }

}
