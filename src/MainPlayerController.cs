using FenreVio;

/// <summary>Control of the host player's character.</summary>
public class MainPlayerController
{
    public static readonly MainPlayerController Instance = new MainPlayerController();

    /// <summary>Set by C3DObjectManager for the character created as ObjectType.e_Player.</summary>
    internal C3DCharacter m_Char;

    public C3DCharacter GetChar()
    {
        return m_Char;
    }

    public void OnUpdate(float fDeltaTime)
    {
    }

    public void OnLateUpdate(float fDeltaTime)
    {
    }

    public void Destory()
    {
        m_Char = null;
    }
}
