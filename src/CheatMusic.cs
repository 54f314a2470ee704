using UnityEngine;
using UnityEngine.UI;

public class CheatMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayBtnAction(){

    }

    /// <summary>
    /// Giving up closes the view the same way as exiting, by calling ExitAction.
    /// </summary>
    public void GiveupAction(){
        ExitAction();
    }

    public void ExitAction(){
        GameRoot.Ins.Hide(gameObject);
    }
}
