/*
 * Turns a click on one of three door buttons into ControlCam door calls, button sprite swaps and
 * close or open signals to a DoorKostylTrigger. CurrentActive remembers the last clicked door and
 * countClick counts clicks since it changed; together they decide the sprite and the signal.
 */
using UnityEngine;
using UnityEngine.UI;
public class DoorClick : MonoBehaviour
{
    public Image currImage;
    public Sprite OpenD;
    public Sprite CloseD;
    public Image[] buttonImage;
    private int countClick = 0;
    public int CurrentActive;

    public DoorKostylTrigger doorKostyl;
    
    public void OnClick(int number)
    {
        switch (number)
        {
            case 0:
                ControlCam.Instance.openDoorL();
                break;
            case 1:
                ControlCam.Instance.openDoorR();
                break;
            case 2:
                ControlCam.Instance.openDoorV();
                break;
        }
        // When ControlCam.countdoor exceeds 1, the previously active door's method is also called,
        // after the clicked one's.
        if (ControlCam.Instance.countdoor > 1)
        {
            switch (CurrentActive)
            {
                case 0:
                    ControlCam.Instance.openDoorL();
                    break;
                case 1:
                    ControlCam.Instance.openDoorR();
                    break;
                case 2:
                    ControlCam.Instance.openDoorV();
                    break;
            }

        }
        // Switching doors shows the old button open and the new one closed. Clicking the same door
        // again alternates by the parity of the clicks since the active door changed.
        if (number != CurrentActive)
        {
            buttonImage[CurrentActive].sprite = OpenD;
            buttonImage[number].sprite = CloseD;
            doorKostyl.OnCloseDoor();
            countClick = 0;
        }
        else
        {
            // Trace: switching to door 1 resets countClick to 0 and the increment makes it 1, so
            // the next click on door 1 is odd and opens it, and the one after closes it.
            if (countClick % 2 == 0)
            {
                buttonImage[number].sprite = CloseD;
                doorKostyl.OnCloseDoor();
            }
            else
            {
                buttonImage[number].sprite = OpenD;
                doorKostyl.OnOpenDoor();
            }
        }
        CurrentActive = number;
        countClick++;
    }
}
