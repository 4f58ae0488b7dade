using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMoveBtn : MonoBehaviour,IPointerDownHandler
{
    Vector3 lastTouchPos;
    bool touchHeldStill;
		
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    void Update()
    {
		TouchMove();
    }

    void TouchMove()
    {
		if (Input.GetMouseButtonDown(0))
		{
			lastTouchPos = Input.mousePosition;
			touchHeldStill = true;
		}
		if (touchHeldStill)
		{
			Vector3 positionDif = lastTouchPos - Input.mousePosition;

			// touchHeldStill clears once the pointer moves more than 2 pixels horizontally from the
			// press point, or when the button is released.
			if (positionDif.x > 2)
			{
				touchHeldStill = false ;
			}
			
			else if (positionDif.x < -2)
			{
				touchHeldStill = false ;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			touchHeldStill = false;
		}
    }
}
