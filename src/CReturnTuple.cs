/// <summary>A result box that an iterator coroutine fills for its caller.</summary>
public class CReturnTuple<T>
{
    public T value_0;
}

public class CReturnTuple<T1, T2>
{
    public T1 value_0;
    public T2 value_1;
}
