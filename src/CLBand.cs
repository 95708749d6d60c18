/*
 * One collection tile. Picking it sends its photo, name and index to CollectionManager for the
 * details panel, and the lock button shows an alert instead.
 */
using UnityEngine;
using UnityEngine.UI;

using EasyMobile;

public class CLBand : MonoBehaviour
{
    public CollectionManager cManager;

    public GameObject _Lock;
    public Image myPhoto;
    public Text myName;
    public int myID;

    public void PickMe()
    {
        cManager.ShowDetails(myPhoto.sprite, myName.text, myID);
    }

    public void ClickLock()
    {
        NativeUI.AlertPopup.Alert("Locked!", "Complete daily missions to unlock");
    }
}
