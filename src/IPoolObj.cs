/*
 * Declares object pool contracts: keyed and unkeyed objects with reset and destory, plus a gc
 * hook.
 */
using UnityEngine;

public interface IPoolGCInterface
{
	void gc();
}

public interface IPoolObj<T>
{
	T key();

	void reset();

	void destory();
}

public interface INoKeyPoolObj
{
	void reset();

	void destory();
}
