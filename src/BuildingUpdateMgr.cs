/// <summary>Tracks buildings near the player's role (Building.cs holds one entry).</summary>
public class BuildingUpdateMgr : Singleton<BuildingUpdateMgr>
{
    public delegate void OnCloseToRoleDelegate(Building building);

    public void Update()
    {
    }
}
