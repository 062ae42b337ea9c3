/// <summary>
/// Mutable reference holder for one T value, initially default(T).
/// </summary>
public class Identity<T>
{
    public T Value = default(T);
}
