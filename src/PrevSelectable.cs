/*
 * Selectable that, when selected, waits until the end of the frame and then invokes ThrowEvent.
 * Its static PrevSelect is one field shared by all instances.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Core/ThrowSelectable")]
[DisallowMultipleComponent]
public class PrevSelectable: Selectable
{
    public static Selectable PrevSelect;

    public UnityEngine.Events.UnityEvent ThrowEvent;

    //選択
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        StartCoroutine(ThrowEventInvoke());
    }

    public IEnumerator ThrowEventInvoke()
    {
        yield return new WaitForEndOfFrame();
        ThrowEvent.Invoke();
    }

}
