/*
 * Shows an amount from the model's content and destroys itself after about two seconds, counted in
 * whole-second steps in Update; desc is not set here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PublicMaskToast : MonoBehaviour
{
    public Text money;

    private float remainTime = 2;
    public Text desc;
    float timer;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 1 && remainTime > 0)
        {
            timer = 0;
            remainTime--;
            if (remainTime <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public void ShowModel(TxtToastModel model)
    {
        money.text = model.content;
    }
}
