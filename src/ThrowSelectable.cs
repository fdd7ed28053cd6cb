/*
 * Selectable that invokes ThrowEvent at the end of the frame in which it is selected, after base
 * selection handling has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
// 選択されたら、全体に通知する
[AddComponentMenu("Core/Class/ThrowSelectable")]
[DisallowMultipleComponent]
public class ThrowSelectable: Selectable
{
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
