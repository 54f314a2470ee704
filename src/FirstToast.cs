/*
 * Button handlers for a first-run consent popup: two buttons open configured web pages with a
 * title, cancel quits the app, and confirm starts app setup and removes the popup.
 */
using UnityEngine;

public class FirstToast : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UserAgreementAction(){
        CallingNativeMethods.Instance.OpenWebPage(ConfigConstant.Instance.UserAgreement,"用户协议");

    }

    public void PrivacyPolicyAction(){
       CallingNativeMethods.Instance.OpenWebPage(ConfigConstant.Instance.PrivacyPolicy,"隐私政策");
    }

    public void CancelAction(){
        Application.Quit();
    }

    /// <summary>
    /// Confirm adds the phone-state permission before starting the check with a 0.2 argument, then
    /// initializes AppConfig, passes 1 to SetFirstToast, calls InitWxLogin and destroys the popup.
    /// </summary>
    public void SureAction(){
        AndroidPermissionMgr.permissionList.Add("android.permission.READ_PHONE_STATE");
        AndroidPermissionMgr.StartCheckPermission(0.2f);
        AppConfig.Instance.Init();
        MonoBaseMgr<GameManager>.Instance().SetFirstToast(1);
        CallingNativeMethods.Instance.InitWxLogin();
        Destroy(gameObject);
    }
}
