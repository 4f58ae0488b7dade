using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMoveBtn : MonoBehaviour,IPointerDownHandler
{
    Vector3 lastTouchPos;
    bool flag;
		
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
			flag = true;
		}
		if (flag)
		{
			Vector3 positionDif = lastTouchPos - Input.mousePosition;

			// flag clears once the pointer moves more than 2 pixels horizontally from the press
			// point, or when the button is released.
			if (positionDif.x > 2)
			{
				flag = false ;
			}
			
			else if (positionDif.x < -2)
			{
				flag = false ;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			flag = false;
		}
    }
}
