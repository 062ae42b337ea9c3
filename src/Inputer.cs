/// <summary>
/// Input polling hook of the engine tick. Touch and key input reach the game through NGUI's
/// UICamera and the joystick; nothing is read here.
/// </summary>
public class Inputer
{
    public static readonly Inputer Instance = new Inputer();

    public void OnUpdate()
    {
    }
}
