/*
 * Shows a tip by setting its text between deactivating and reactivating the view, so anything that
 * reacts to being enabled runs again even when the tip is already visible.
 */
using UnityEngine;

public class TipViewPresenter : ViewBase<TipViewPresenter>
{
    public const string txtMessage = "txtMessage";

    public void UpdateTipMessage(string message)
    {
        ViewObject.SetActive(false);
        UpdateTipMess(message);
        ViewObject.SetActive(true);
    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
