/*
 * Abstract component base that takes data through SetData and tracks one coroutine, replacing it
 * on each StopStartCoroutine call.
 */
using UnityEngine;
using System.Collections;

public abstract class StatusHandlerBase : CoreSystem.CoreMonoBehaviour
{
    public virtual void InitData(params object[] obj){}

    public abstract void SetData(params object[] obj);
    public virtual void SetData(){}
    Coroutine _coroutine;

    protected void StopStartCoroutine(IEnumerator em)
    {
        if(_coroutine != null)
        {
            StopCoroutine(_coroutine);
        }

        _coroutine =StartCoroutine(em);
    }

    /// <summary>
    /// With no extra arguments, dat goes to SetData as the single params element and false is
    /// returned; otherwise nothing is called and true is returned.
    /// </summary>
    protected  bool IsSetData<T>(T dat,params object[] obj)
    {
        if(obj.Length == 0)
        {
            SetData(dat);
            return false;
        
        }

        return true;
    }
}
