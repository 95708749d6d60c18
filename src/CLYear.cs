/*
 * Holds one year section's header, height rect and parent for its band tiles.
 */
using UnityEngine;
using UnityEngine.UI;

public class CLYear : MonoBehaviour
{
    public RectTransform myRect;

    public int myYear;
    public Text myNumb;
    public Transform bandParent;
}
