/*
 * When this object is selected, moves focus one step in the configured direction once the frame
 * ends. It uses the navigation neighbour of the Selectable on the same GameObject. With direction
 * none or no Selectable, nothing moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
// 選択されたら、指定方向の物を選択する
[AddComponentMenu("Core/Class/ThrowSelectableEvent")]
[DisallowMultipleComponent]
public class ThrowSelectableEvent : MonoBehaviour, ISelectHandler
{
    //選択時に移動する方向
    public SelectDirect selectDirection;
    /// <summary>
    /// none disables the hand-off; the other values map to the FindSelectableOn methods of the same
    /// name.
    /// </summary>
    public enum SelectDirect
    {
        none,
        up,
        down,
        left,
        right,

    }
    public void OnSelect(BaseEventData eventData)
    {
        if(selectDirection!=SelectDirect.none)
        {
            StartCoroutine(ThrowEventInvoke());
        }
    }

    //次に選択していく物を取得する
    IEnumerator ThrowEventInvoke()
    {
        // Focus moves only after the frame ends, so this object's selection completes before
        // another Select call replaces it.
        yield return new WaitForEndOfFrame();
        Debug.Log("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);
        // Looked up on this GameObject, because implementing ISelectHandler does not guarantee
        // that a Selectable is present.
        Selectable s =this.GetComponent<Selectable>();
        if(s!=null)
        {
            switch(selectDirection)
            {
                
                case SelectDirect.up:
                    Debug.Log("ThrowEventInvoke.selectOnUp= " + s.navigation.selectOnUp);
                    Debug.Log("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);
                    // The neighbour comes from navigation, explicit or automatic; with none, focus stays.
                    s.FindSelectableOnUp()?.Select();
                    Debug.Log("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);
                    break;
                // Down, left and right follow the same rule as up, without the logging.
                case SelectDirect.down:
                    s.FindSelectableOnDown()?.Select();
                    break;
                case SelectDirect.left:
                    s.FindSelectableOnLeft()?.Select();
                    break;
                case SelectDirect.right:
                    s.FindSelectableOnRight()?.Select();
                    break;
            }
        }

    }
}
