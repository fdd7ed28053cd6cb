/*
 * Abstract ScriptableObject base with an Enabled flag and three callbacks that each subclass must
 * implement.
 */
using UnityEngine;

public abstract class DummyDataSetBase : ScriptableObject
{
	public bool Enabled;

	public abstract void AwakeCallBack();
	public abstract void StartCallBack();
	public abstract void LoadCallBack();   
}
