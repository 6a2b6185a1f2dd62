/*
 * Toggles a help panel from a button. Both panels start hidden, and ViewInfo flips the panel
 * matching the input controller's isMobile flag and relabels the button SHOW or CLOSE.
 */
using BelvaLia.InputModel;
using UnityEngine;
using UnityEngine.UI;

public class DemoController : MonoBehaviour
{
    public GameObject keyboardInfo;
    public GameObject mobileInfo;
    public Text ButtonText;
    public InputController InputController;
    private bool activate;

    private void Start()
    {
        keyboardInfo.SetActive(false);
        mobileInfo.SetActive(false);
    }

    private void Update()
    {
    }

    public void ViewInfo()
    {
        SetVisible(!activate);
    }

    private void SetVisible(bool isActivate)
    {
        activate = isActivate;

        (InputController.isMobile ? mobileInfo : keyboardInfo).SetActive(isActivate);
        ButtonText.text = isActivate ? "CLOSE" : "SHOW";
    }
}
