/*
 * Tracks idle time: the timer grows while no key is held. Past timeLimit seconds, it calls
 * TimeOutPanel.show(true) in Lua once and clears flag.
 */
using LuaInterface;
using UnityEngine;



public class autoLeave : MonoBehaviour
{
	private float time;

	public int timeLimit = 30;

	private LuaFunction func;

	private LuaFunction reset_func;

	private bool flag = true;

	public autoLeave()
	{
	}

	private void Awake()
	{
		this.time = 0f;
		this.flag = true;
	}

	private void Update()
	{
		if (Input.anyKey)
		{
			if (this.time > 0f)
			{
				this.time = 0f;
			}
			// The first key press after a timeout re-arms the timer and calls TimeOutPanel.Reset.
			if (!this.flag)
			{
				this.flag = true;
				if (this.reset_func == null)
				{
					this.reset_func = LuaClient.Instance.Lua.GetFunction("TimeOutPanel.Reset", true);
					this.reset_func.Call();
				}
				else
				{
					this.reset_func.Call();
				}
			}
		}
		else
		{
			if (this.flag)
			{
				this.time += Time.deltaTime;
				if (this.time > (float)this.timeLimit)
				{
					if (this.func == null)
					{
						this.func = LuaClient.Instance.Lua.GetFunction("TimeOutPanel.show", true);
						this.func.Call<bool>(true);
					}
					else
					{
						this.func.Call<bool>(true);
					}
					this.flag = false;
				}
			}
		}
	}
}
