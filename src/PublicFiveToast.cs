/*
 * Sends a show report on start; ExitAction destroys the dialog outright instead of hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PublicFiveToast : MonoBehaviour
{
    void Start()
    {
        LSReportManager.Instance().Report("user_first_pop_show");
    }

    void Update()
    {
	}

    public void ExitAction()
    {
        Destroy(this.gameObject);
    }
}
