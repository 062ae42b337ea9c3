/*
 * Event argument types for changes to the host player. Five of them carry an old and a new
 * integer, set once in the constructor and read-only afterwards, so handlers can compare the two.
 * GameEvent_HostPlayerMedPropChange carries no data.
 */
using System;

public class GameEvent_HostPlayerLevelup : EventArgs
{
    /// <summary>
    /// Set only in the constructor; a one-level gain from 9 gives oldLevel 9 and newLevel 10.
    /// </summary>
    public readonly int oldLevel, newLevel;
    public GameEvent_HostPlayerLevelup(int oldLevel, int newLevel)
    {
        this.oldLevel = oldLevel;
        this.newLevel = newLevel;
    }
}
public class GameEvent_HostPlayerEnergyChange : EventArgs
{
    public readonly int oldEnergy, newEnergy;
    public GameEvent_HostPlayerEnergyChange(int oldEnergy, int newEnergy)
    {
        this.oldEnergy = oldEnergy;
        this.newEnergy = newEnergy;
    }
}
public class GameEvent_HostPlayerProfExpChange : EventArgs
{
    public readonly int oldProfExp, newProfExp;
    public GameEvent_HostPlayerProfExpChange(int oldProfExp, int newProfExp)
    {
        this.oldProfExp = oldProfExp;
        this.newProfExp = newProfExp;
    }
}
public class GameEvent_HostPlayerMedPropChange : EventArgs
{
    public GameEvent_HostPlayerMedPropChange() { }
    /// <summary>
    /// Shared instance, so raising this event does not need a new argument object each time.
    /// </summary>
    public static readonly GameEvent_HostPlayerMedPropChange Empty
            = new GameEvent_HostPlayerMedPropChange();
}
public class GameEvent_HostPlayerGoldChange : EventArgs
{
    public readonly int oldGold, newGold;
    public GameEvent_HostPlayerGoldChange(int oldGold, int newGold)
    {
        this.oldGold = oldGold;
        this.newGold = newGold;
    }
}
public class GameEvent_HostPlayerRMBChange : EventArgs
{
    public readonly int oldRMB, newRMB;
    public GameEvent_HostPlayerRMBChange(int oldRMB, int newRMB)
    {
        this.oldRMB = oldRMB;
        this.newRMB = newRMB;
    }
}
