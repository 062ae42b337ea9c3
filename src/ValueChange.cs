/*
 * Forwards UI value changes to the Lua function named by CallbackFunc and does nothing while the
 * name is empty. Float and bool changes share one cached function.
 */
using System;
using LuaInterface;
using UnityEngine;


public class ValueChange : MonoBehaviour
{
	private LuaFunction _callback;

	public string CallbackFunc = string.Empty;

	public ValueChange()
	{
	}

	public void ValueChangedFloat(float value)
	{
		if (this.CallbackFunc.Equals(string.Empty))
		{
			return;
		}
		if (this._callback == null)
		{
			// The name is resolved once, so after CallbackFunc changes, call ReleaseFunc to force
			// a new lookup.
			this._callback = LuaClient.Instance.Lua.GetFunction(this.CallbackFunc, true);
		}
		this._callback.Call<float>(value);
	}

	public void ValueChangedBool(bool value)
	{
		if (this.CallbackFunc.Equals(string.Empty))
		{
			return;
		}
		if (this._callback == null)
		{
			this._callback = LuaClient.Instance.Lua.GetFunction(this.CallbackFunc, true);
		}
		this._callback.Call<bool>(value);
	}

	public void ReleaseFunc()
	{
		if (this._callback != null)
		{
			this._callback.Dispose();
		}
		this._callback = null;
	}

	public void OnDestroy()
	{
		if (this._callback != null)
		{
			this._callback.Dispose();
		}
		this._callback = null;
	}
}
