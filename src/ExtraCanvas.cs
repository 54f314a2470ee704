using UnityEngine;

/// <summary>
/// Holds the floating red-envelope badge that LevelRedToast flies to.
/// </summary>
public class ExtraCanvas : MonoBehaviour
{
    public static ExtraCanvas Ins;
    public GameObject FloatBubble;

    void Awake()
    {
        Ins = this;
    }
}
